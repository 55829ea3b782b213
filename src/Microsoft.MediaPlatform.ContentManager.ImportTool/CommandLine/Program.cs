/*
 * Runs the import tool from the command line. A "-NOP" argument ends the run before anything is
 * parsed. Otherwise the arguments are parsed, and a parse error prints the message and usage. If
 * parsing succeeds, the chosen operation either prints the extended help or runs the automatic
 * processing. That processing builds a generic list from the site URL and data definition,
 * attaches a data provider for the source file, and runs it.
 */
namespace Microsoft.MediaPlatform.ContentManager.CommandLine
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Microsoft.MediaPlatform.ContentManager.CommandLine.CommandLineParser;
    using Microsoft.MediaPlatform.ContentManager.ImportTool.CommandLineParser;
    using Microsoft.MediaPlatform.ContentManager.SPDataProviders;
    using Microsoft.MediaPlatform.ContentManager.SPGenericIO;
    using Microsoft.MediaPlatform.ContentManager.SPIOLibrary;
    using Microsoft.SharePoint;

    /// <summary>
    /// Program executable class.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main program.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public static void Main(string[] args)
        {
            // Each raw argument is upper-cased with the invariant culture and compared as a whole
            // token, so "-nop" also matches. Nothing else is checked first, so even invalid
            // arguments end the run here.
            if (args.Any(x => x.ToUpper(CultureInfo.InvariantCulture).Equals("-NOP")))
            {
                return;
            }

            CmdLineParameterParser parser = new CmdLineParameterParser();
            parser.Parse(args);

            // Parse stops at the first argument whose ReadParam throws and keeps that exception's
            // message, so only one error is reported.
            if (parser.HasErrors)
            {
                Console.WriteLine(CmdLineResources.GenericError + parser.ErrorMessage + Environment.NewLine);
                Console.WriteLine(parser.Usage + Environment.NewLine);
            }
            else
            {
                // The parser's constructor sets Operation to Auto, and only the Help parameter
                // changes it (to ExtendedHelp). With valid input, one of the first two cases is
                // taken.
                switch (parser.Operation)
                {
                    case SPIOOperation.ExtendedHelp:
                        Console.WriteLine(parser.ExtendedHelp);
                        break;

                    case SPIOOperation.Auto:
                        PerformAuto(parser);
                        break;

                    case SPIOOperation.Import:
                    case SPIOOperation.Undefined:
                    default:
                        throw new NotImplementedException();
                }
            }

            // The parser accepts WaitForKey but stores nothing for it, so the flag is read from
            // the raw arguments here. This runs after both the error and success paths.
            if (args.Any(x => x.ToUpper(CultureInfo.InvariantCulture).Equals("-WAITFORKEY")))
            {
                Console.WriteLine(CmdLineResources.PressAnyKeyToExit);
                Console.ReadKey();
            }
        }

        /// <summary>
        /// Performs the automatic processing.
        /// </summary>
        /// <param name="parser">Initialized parser.</param>
        private static void PerformAuto(CmdLineParameterParser parser)
        {
            Console.WriteLine(CmdLineResources.UpdatingList + parser.List);

            try
            {
                // The list is built before the provider is opened. An invalid site URL or data
                // definition therefore fails before the source file is touched, and the catch
                // below prints only the message.
                SPGenericList genericList = Program.BuildGenericList(parser);

                Console.Write(CmdLineResources.OpeningProvider);
                genericList.Provider = Program.BuildProvider(parser);

                Console.WriteLine(CmdLineResources.PerformingOperations);

                var success = genericList.Run();

                Console.WriteLine();

                // When Run reports failure, LastException supplies the message printed.
                if (!success)
                {
                    Console.WriteLine(CmdLineResources.ThereWasAnExceptionPerformingOperations + genericList.LastException.Message);
                }
                else
                {
                    Console.WriteLine(CmdLineResources.OperationsHaveRanSuccessfully);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Opens the provider.
        /// </summary>
        /// <param name="parser">The parser.</param>
        /// <returns>The instanced provider.</returns>
        private static ISPDataProvider BuildProvider(CmdLineParameterParser parser)
        {
            ISPDataProvider result;

            // Without a SourceType argument, this returns null and the list is given no provider.
            if (parser.SourceType.HasValue)
            {
                switch (parser.SourceType)
                {
                    case SPIOSourceType.Excel:
                        result = new SPDataProviderExcel();
                        ((SPDataProviderExcel)result).OpenFile(parser.FilePath);
                        break;
                    // The parser accepts only Excel, so this branch is reached only if SourceType
                    // is set some other way.
                    default:
                        throw new InvalidOperationException("Provider not supported: " + parser.SourceType);
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Builds the generic list.
        /// </summary>
        /// <param name="parser">A initialized parser.</param>
        /// <returns>A initialized generic list.</returns>
        private static SPGenericList BuildGenericList(CmdLineParameterParser parser)
        {
            Console.Write(CmdLineResources.BuildingGenericList);

            // Output stays null unless verbose mode is on, in which case the list writes to the
            // console.
            TextWriter output = null;

            if (parser.VerboseMode)
            {
                output = Console.Out;
            }

            SPGenericList result = SPGenericList.BuildGenericList(parser.SiteUrl, parser.DataDefinitionPath);

            result.Output = output;
            result.ModerationStatusType = parser.ModerationStatusType;
            result.CleanListsDeep = parser.CleanListsDeep;
            result.CleanLists = parser.CleanLists;
            result.OutputColorsEnabled = true;
            result.CommitChanges = parser.CommitChanges;

            Console.WriteLine(CmdLineResources.Done);

            return result;
        }
    }
}
