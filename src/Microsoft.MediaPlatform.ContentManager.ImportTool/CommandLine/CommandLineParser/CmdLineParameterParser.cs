namespace Microsoft.MediaPlatform.ContentManager.CommandLine.CommandLineParser
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Microsoft.MediaPlatform.ContentManager.ImportTool.CommandLineParser;
    using Microsoft.MediaPlatform.ContentManager.SPGenericIO;
    using Microsoft.MediaPlatform.ContentManager.SPIOLibrary;
    using Microsoft.SharePoint;

    /// <summary>
    /// Command Line Param Parser class,
    /// </summary>
    public class CmdLineParameterParser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdLineParameterParser" /> class.
        /// </summary>
        public CmdLineParameterParser()
        {
            // Stays null unless -ModerationStatusType or -ApproveChanges is given.
            this.ModerationStatusType = null;
            this.CleanLists = false;
            this.CleanListsDeep = false;
            this.CommitChanges = false;
            this.VerboseMode = false;
            // Only -Help changes the operation.
            this.Operation = SPIOOperation.Auto;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [clean lists deep].
        /// </summary>
        /// <value><c>true</c> if [clean lists deep]; otherwise, <c>false</c>.</value>
        public bool CleanListsDeep { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has errors.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasErrors { get; set; }

        /// <summary>
        /// Gets the usage.
        /// </summary>
        /// <value>
        /// The usage.
        /// </value>
        public string Usage
        {
            get
            {
                return CmdLineResources.txtUsage;
            }
        }

        /// <summary>
        /// Gets the extended help.
        /// </summary>
        /// <value>
        /// The extended help.
        /// </value>
        public string ExtendedHelp
        {
            get
            {
                return CmdLineResources.txtExtendedHelp;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [clean lists].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [clean lists]; otherwise, <c>false</c>.
        /// </value>
        public bool CleanLists { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the data definition path.
        /// </summary>
        /// <value>
        /// The data definition path.
        /// </value>
        public string DataDefinitionPath { get; set; }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets the site URL.
        /// </summary>
        /// <value>
        /// The site URL.
        /// </value>
        public string SiteUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to start logging in verbose mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [verbose mode]; otherwise, <c>false</c>.
        /// </value>
        public bool VerboseMode { get; set; }

        /// <summary>
        /// Gets or sets the list.
        /// </summary>
        /// <value>
        /// The list.
        /// </value>
        public string List { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to commit changes on the data target specified.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [commit changes]; otherwise, <c>false</c>.
        /// </value>
        public bool CommitChanges { get; set; }

        /// <summary>
        /// Gets or sets the moderation status type.
        /// </summary>
        /// <value>
        /// The moderation status type.
        /// </value>
        public SPModerationStatusType? ModerationStatusType { get; set; }

        /// <summary>
        /// Gets or sets the type of the source.
        /// </summary>
        /// <value>
        /// The type of the source.
        /// </value>
        internal SPIOSourceType? SourceType { get; set; }

        /// <summary>
        /// Gets or sets the operation.
        /// </summary>
        /// <value>
        /// The operation.
        /// </value>
        internal SPIOOperation Operation { get; set; }

        /// <summary>
        /// Parses the specified arguments.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <exception cref="System.ArgumentNullException">args</exception>
        public void Parse(string[] args)
        {
            // A null array throws instead of setting HasErrors.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Only HasErrors is reset. ErrorMessage and the parsed values keep what earlier Parse
            // calls set.
            this.HasErrors = false;

            try
            {
                // Arguments are read in order. The first bad one stops parsing, later ones are
                // never read, and values set before it stay.
                foreach (string arg in args)
                {
                    this.ReadParam(arg);
                }
            }
            catch (Exception ex)
            {
                // Holds the message of the first failing argument only.
                this.ErrorMessage = ex.Message;
                this.HasErrors = true;
            }
        }

        /// <summary>
        /// Reads the param.
        /// </summary>
        /// <param name="argParameter">The arg parameter.</param>
        /// <exception cref="System.Exception">
        /// A required value is missing, a switch received a value,
        /// or the parameter is invalid.
        /// </exception>
        private void ReadParam(string argParameter)
        {
            int parameterValueIndex;
            string parameter;
            string argument;

            // Every argument must begin with "-". For example, "/File:x" or a bare value is
            // rejected.
            if (!argParameter.StartsWith("-", StringComparison.Ordinal))
            {
                throw new Exception("Invalid Parameter: " + argParameter);
            }

            argParameter = argParameter.Substring(1); //// Removes the '-'
            // The split is at the first colon, so a value may contain colons. "-File:C:\d.xlsx"
            // gives parameter "File" and value "C:\d.xlsx". "-File:" gives an empty value, not
            // null, so it passes the null checks below.
            parameterValueIndex = argParameter.IndexOf(":", StringComparison.Ordinal);

            if (parameterValueIndex < 0) //// No arguments.
            {
                parameter = argParameter;
                argument = null;
            }
            else
            {
                //// Splits the param and the value
                parameter = argParameter.Substring(0, parameterValueIndex);
                argument = argParameter.Substring(parameterValueIndex + 1);
            }

            // The name must map to an SPIOParameterType member through Utilities.ParseEnumType. A
            // member with no case below reaches the default branch.
            SPIOParameterType parameterType = Utilities.ParseEnumType<SPIOParameterType>(parameter);

            switch (parameterType)
            {
                case SPIOParameterType.DataDefinition:
                    if (argument == null)
                    {
                        throw new Exception("Data definition file path not provided");
                    }

                    this.DataDefinitionPath = argument;
                    break;

                case SPIOParameterType.SourceType:
                    // Only Excel is accepted. Another known type throws NotImplementedException
                    // and an unknown one throws Exception; both end as HasErrors.
                    if (Utilities.HasEnumType<SPIOSourceType>(argument))
                    {
                        SPIOSourceType parsedType = Utilities.ParseEnumType<SPIOSourceType>(argument);

                        switch (parsedType)
                        {
                            case SPIOSourceType.Excel:
                                this.SourceType = parsedType;
                                break;
                            default:
                                throw new NotImplementedException("Source mode not supported");
                        }
                    }
                    else
                    {
                        throw new Exception("Source type not supported: " + argument);
                    }

                    break;

                case SPIOParameterType.File:
                    if (argument == null)
                    {
                        throw new Exception("File path not provided");
                    }

                    this.FilePath = argument;
                    break;

                case SPIOParameterType.ModerationStatusType:
                    // Shares the property with -ApproveChanges; whichever comes later in args
                    // wins.
                    this.ModerationStatusType = Utilities.ParseEnumType<SPModerationStatusType>(argument);

                    break;

                case SPIOParameterType.CleanLists:
                    if (argument != null)
                    {
                        throw new Exception("Clean Lists takes no argument, and it's taken as True when it is present");
                    }

                    this.CleanLists = true;

                    break;

                case SPIOParameterType.CleanListsDeep:
                    if (argument != null)
                    {
                        throw new Exception("Clean Lists Deep takes no argument, and it's taken as True when it is present");
                    }

                    // The deep clean also turns on the plain clean.
                    this.CleanLists = true;
                    this.CleanListsDeep = true;

                    break;
                case SPIOParameterType.VerboseMode:
                    if (argument != null)
                    {
                        throw new Exception("Verbose Mode takes no argument, and it's taken as True when it is present");
                    }

                    this.VerboseMode = true;

                    break;

                case SPIOParameterType.CommitChanges:
                    if (argument != null)
                    {
                        throw new Exception("Commit Changes takes no argument, and it's taken as True when it is present");
                    }

                    this.CommitChanges = true;

                    break;

                case SPIOParameterType.ApproveChanges:
                    if (argument != null)
                    {
                        throw new Exception("Approve Changes takes no argument, and it's taken as True when it is present");
                    }

                    // The same as -ModerationStatusType:Approved; whichever comes later wins.
                    this.ModerationStatusType = SPModerationStatusType.Approved;

                    break;

                case SPIOParameterType.SiteUrl:
                    if (argument == null)
                    {
                        throw new Exception("Site URL not provided");
                    }

                    this.SiteUrl = argument;

                    break;

                case SPIOParameterType.Help:
                    // Unlike the other switches, Help accepts a value and ignores it.
                    this.Operation = SPIOOperation.ExtendedHelp;
                    break;

                case SPIOParameterType.WaitForKey:
                    if (argument != null)
                    {
                        throw new Exception("Wait For Key takes no argument, and it's taken as True when it is present");
                    }

                    // Only validated here; no property records it.
                    break;
                default:
                    // The message shows the name together with any value after the colon.
                    throw new Exception("Invalid Parameter: " + argParameter);
            }
        }
    }
}
