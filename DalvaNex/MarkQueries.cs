/*
 * Keeps the user's mark queries in application settings as one space-separated string per query
 * (type key, ARGB colour integer, favourite flag 1 or 0, then the query text), and turns them back
 * into QueryDesc objects. Save writes the format that GetQueriesFromSettings parses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace DalvaNex
{
    public static class MarkQueries {
        /// <summary>
        /// Maps the leading word of a stored entry to its element type; Save writes Type.Name, so
        /// each key must equal its type's class name.
        /// </summary>
        public static Dictionary<string, Type> Types = new Dictionary<string, Type> {
            { "Pipeline", typeof(Pipeline) },
            { "Station", typeof(Station) },
            { "Valve", typeof(Valve) },
            { "Consumer", typeof(Consumer) },
            { "ProfileConsumer", typeof(ProfileConsumer) }
        };
        public static IList<QueryDesc> GetQueriesFromSettings()	{
            List<QueryDesc> queries = new List<QueryDesc>();
            foreach (string s in Properties.Settings.Default.MarkQueries) {
                int i = s.IndexOf(' ');
                // An entry whose type word is not a key here throws KeyNotFoundException.
                Type t = Types[s.Substring(0, i)];
                int j = s.IndexOf(' ', i + 1);
                Color c = Color.FromArgb(Convert.ToInt32(s.Substring(i + 1, j - i)));
                // Everything after the third space is the query text, so the text itself may
                // contain spaces.
                int k = s.IndexOf(' ', j + 1);
                bool b = s.Substring(j + 1, 1) == "1";
                queries.Add(new QueryDesc { T = t, C = c, Favorite = b, Q = s.Substring(k + 1).Trim() });
            }
            return queries;
        }
        public static void Save(IList<QueryDesc> queries) {
            Properties.Settings.Default.MarkQueries.Clear();
            Properties.Settings.Default.MarkQueries.AddRange(queries.Select(q => String.Format("{0} {1} {2} {3}",
                q.T.Name, q.C.ToArgb(), q.Favorite ? "1" : "0", q.Q)).ToArray());
            Properties.Settings.Default.Save();
        }
    }
}
