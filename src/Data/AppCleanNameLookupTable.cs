/*
 * Maps raw application identifiers, such as executable names carrying versions or build tags, to
 * readable display names. The static constructor builds the table once: built-in entries first,
 * then values from the local-machine registry key, then values from the current-user key, with
 * each later source replacing earlier values for the same key. Cleanse then returns the value of
 * the first key that prefixes the input, ignoring case, or else the lowercased file name without
 * its extension.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mirilix.SDK;
using Mirilix.Core.Utilities.Dependencies;

namespace Mirilix.Stapler.Data
{
    internal static class AppCleanNameLookupTable
    {
        #region Clean name lookup table
        /// <summary>
        /// Keys are treated as prefixes of incoming app strings, not as whole names.
        /// </summary>
        private static Dictionary<string, string> s_oLookupTable;

        /// <summary>
        /// Runs once before first use, so registry edits made afterwards are not seen until the
        /// process restarts.
        /// </summary>
        static AppCleanNameLookupTable()
        {
            s_oLookupTable = new Dictionary<string, string>();

            // Lookup inserted into this list should have all-lower-case keys
            // to increase the odds of a match for incoming MarkupApp's
            
            s_oLookupTable.Add("revu", "Mirilix Revu");
            s_oLookupTable.Add("revit", "Autodesk Revit");
            s_oLookupTable.Add("aclt", "AutoCAD LT");
            s_oLookupTable.Add("acad", "AutoCAD");
            s_oLookupTable.Add("autocad", "AutoCAD");
            s_oLookupTable.Add("solidworks", "SolidWorks");
            s_oLookupTable.Add("sldworks", "SolidWorks");
            s_oLookupTable.Add("excel", "Microsoft Excel");
            s_oLookupTable.Add("powerpnt", "Microsoft PowerPoint");
            s_oLookupTable.Add("powerpoint", "Microsoft PowerPoint");
            s_oLookupTable.Add("winword", "Microsoft Word");
            s_oLookupTable.Add("word", "Microsoft Word");
            s_oLookupTable.Add("rundll", "Windows System");
            s_oLookupTable.Add("iexplore", "Microsoft Internet Explorer");
            s_oLookupTable.Add("imageconverter", "Mirilix Image Converter");
            s_oLookupTable.Add("firefox", "Firefox");
            
            // Code below loads any keys/values from user supplied AppCleanNameLookups.  This list can be added to in
            // HKEY_LOCAL_MACHINE\Software\Mirilix Software\<year>\Brewery\<version>\Stapler\CleanNames and these values will be
            // added into the lookup.
            IBBRegistryKey k = BBRegistryFactory.GetRegistry().LocalMachine.OpenSubKey(@"software\Mirilix Software\" + UtilitiesFactory.Worker.GetBrand().ProductYear + @"\Brewery\v45\stapler\CleanNames", false);
            // A missing key leaves only the built-in entries, with no error.
            if (k != null)
            {
                foreach (string value in k.GetValueNames())
                {
                    string appCleanName = k.GetValue(value) as string;
                    if (appCleanName != null)
                    {
                        // Indexer assignment rather than Add, so a registry value overrides a
                        // built-in entry with the same name instead of throwing.
                        s_oLookupTable[value] = appCleanName;
                    }
                }

                k.Close();
            }

            // Read after the local-machine key, so a current-user value wins over both earlier
            // sources.
            k = BBRegistryFactory.GetRegistry().CurrentUser.OpenSubKey(@"software\Mirilix Software\" + UtilitiesFactory.Worker.GetBrand().ProductYear + @"\Brewery\v45\stapler\CleanNames", false);
            if (k != null)
            {
                foreach (string value in k.GetValueNames())
                {
                    string appCleanName = k.GetValue(value) as string;
                    if (appCleanName != null)
                    {
                        s_oLookupTable[value] = appCleanName;
                    }
                }

                k.Close();
            }
        }

        /// <summary>
        /// Resolves a messy app into a clean app.
        /// Messy app may contain revision numbers or build information
        /// </summary>
        public static string Cleanse(string app)
        {
            // Returns on the first prefix hit in the dictionary's enumeration order, so two keys
            // where one prefixes the other can compete.
            foreach (string key in s_oLookupTable.Keys)
            {
                // Case-insensitive with the current culture, e.g. "WINWORD.EXE" matches key
                // "winword" and yields "Microsoft Word".
                if (app.StartsWith(key, true, null))
                {
                    return s_oLookupTable[key];
                }
            }

            // Fallback example: "C:\Tools\Notepad_v2.exe" becomes "notepad_v2".
            return Path.GetFileNameWithoutExtension(app).ToLower();
        }
        #endregion
    }
}
