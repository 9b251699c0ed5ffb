/*
 * Static registry of GUIDs grouped under string keys, shared by all callers through one static
 * dictionary. NewGuid and Register create a key's list on first use, while Remove, Clear and
 * IsContains leave unknown keys untouched. Clear empties a key's list but keeps the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyrerio.Common
{
    public class GuidManager
    {
        private static IDictionary<string, IList<Guid>> guids = new Dictionary<string, IList<Guid>>();
        ~GuidManager()
        {
            GuidManager.guids.Clear();
        }

        public static Guid NewGuid(string key)
        {
            if (!GuidManager.guids.ContainsKey(key))
            {
                GuidManager.guids.Add(key, new List<Guid>());
            }

            var guid = Guid.NewGuid();
            var ids = GuidManager.guids[key];
            // Retries until the new GUID is absent from this key's list, so the GUIDs under each
            // key stay distinct. The same GUID can still appear under different keys.
            while(ids.Contains(guid))
            {
                guid = Guid.NewGuid();
            }

            ids.Add(guid);

            return guid;
        }

        public static void Register(string key, Guid guid)
        {
            if (!GuidManager.guids.ContainsKey(key))
            {
                GuidManager.guids.Add(key, new List<Guid>());
            }

            var ids = GuidManager.guids[key];
            // Registering a GUID that is already present does nothing, which keeps the list free
            // of duplicates.
            if (!ids.Contains(guid))
            {
                ids.Add(guid);
            }
        }

        public static void Remove(string key, Guid guid)
        {
            if (GuidManager.IsContains(key, guid))
            {
                GuidManager.guids[key].Remove(guid);
            }
        }

        public static void Clear(string key)
        {
            if (GuidManager.guids.ContainsKey(key))
            {
                GuidManager.guids[key].Clear();
            }
        }

        public static bool IsContains(string key, Guid guid)
        {
            return (GuidManager.guids.ContainsKey(key) && GuidManager.guids[key].Contains(guid));
        }
    }
}
