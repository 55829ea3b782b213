// The SharePoint host's command line: one subcommand for each thing SharePoint does with the sites' solutions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharePointHost
{
    public static class Program
    {
        private const string Usage =
@"SharePointHost new-site <site url> <title> [<RCE magic folder>]
    creates a site collection (a content file) whose top web is an MMPCM root site
SharePointHost new-web <parent web url> <name> <title> [<description>]
    creates an MMPCM project web under a web and fires the web provisioned receivers
SharePointHost add-item <web url> <list title> [ContentType=<name>] [<field>=<value> ...]
    adds an item to a list and fires the list's item added receivers
SharePointHost start-workflow <web url> <list title> <item id> <workflow name>
    starts a workflow of the list on an item and fires the list's workflow starting receivers
SharePointHost show <web url> [<list title>]
    prints the web (or one of its lists) as stored in the content file
SharePointHost render <page url> <web part type, assembly> ... [click <button id>]
    renders a page of a web (a list form page ?ID=<item id> for an item) holding the web parts; click posts it back
The content file folder is named by the SharePointContentFolder environment variable or appSetting.";

        public static int Main(string[] args)
        {
            try
            {
                // With no arguments the command is empty, which reaches the default case: usage on
                // stderr and exit code 2.
                string command = args.Length > 0 ? args[0] : string.Empty;
                // a holds only the operands after the subcommand, so a[0] is the first operand.
                string[] a = args.Skip(1).ToArray();
                switch (command)
                {
                    // The when guards send too few operands to the default case, so a missing
                    // operand prints usage instead of indexing past the array.
                    case "new-site" when a.Length >= 2:
                        Console.WriteLine(Farm.NewSite(a[0], a[1], a.Length > 2 ? a[2] : null));
                        return 0;
                    case "new-web" when a.Length >= 3:
                        Console.WriteLine(Farm.NewWeb(a[0], a[1], a[2], a.Length > 3 ? a[3] : string.Empty));
                        return 0;
                    case "add-item" when a.Length >= 2:
                        // Pairs runs first, so a bad pair throws before any item is added.
                        // AddItem's result then goes to Show in the place where the show command
                        // passes 0.
                        Console.WriteLine(Farm.Show(a[0], a[1], Farm.AddItem(a[0], a[1], Pairs(a.Skip(2)))));
                        return 0;
                    // A non-numeric item id makes int.Parse throw FormatException, which the catch
                    // turns into exit code 1.
                    case "start-workflow" when a.Length == 4:
                        Farm.StartWorkflow(a[0], a[1], int.Parse(a[2]), a[3]);
                        Console.WriteLine("Workflow \"{0}\" started on item {1}.", a[3], a[2]);
                        return 0;
                    // WebPartPages.Render reads the argument after "click" as the button ID, so a
                    // list ending in "click" is sent to usage. For example, "render page.aspx T,A
                    // click" prints usage.
                    case "render" when a.Length >= 2 && a.Last() != "click":
                        Console.WriteLine(WebPartPages.Render(a));
                        return 0;
                    case "show" when a.Length >= 1:
                        // Without a list title Show gets null and prints the whole web.
                        Console.WriteLine(Farm.Show(a[0], a.Length > 1 ? a[1] : null, 0));
                        return 0;
                    default:
                        Console.Error.WriteLine(Usage);
                        return 2;
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException || ex is FormatException || ex is System.IO.IOException || ex is Microsoft.SharePoint.SPException)
            {
                // Only the filtered exception kinds become a message and exit code 1; any other
                // exception propagates out of Main.
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Each argument is split at its first '=', so "Title=a=b" gives Title → "a=b", and
        /// "Title=" gives an empty value.
        /// </summary>
        private static Dictionary<string, string> Pairs(IEnumerable<string> args)
        {
            var values = new Dictionary<string, string>();
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                // eq is -1 when there is no '=' and 0 when the name is empty; both are rejected.
                if (eq <= 0)
                {
                    throw new ArgumentException("Not a <field>=<value> pair: " + arg);
                }

                // The indexer is used instead of Add, so a repeated field keeps its last value
                // instead of throwing.
                values[arg.Substring(0, eq)] = arg.Substring(eq + 1);
            }

            return values;
        }
    }
}
