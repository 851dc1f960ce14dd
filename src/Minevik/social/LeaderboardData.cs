/*
 * Builds a name-to-value map of the public constants declared on GPGSID by reflection, then splits
 * it by key substring into leaderboard and achievement subsets. The map is filled lazily:
 * LeaderboardIds and AchievementIds call GetConstantValues only while dictLeaderboard is null.
 * Each of those calls returns a fresh dictionary and leaves the shared map unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Minevik.social
{
    public static class LeaderboardData
    {
        private const string _achievement = "achievement_";
        private const string _leaderboard = "leaderboard_";

        private static Dictionary<string, string> dictLeaderboard = null;

        //--Ios
        private static Dictionary<string, string> dictLeaderboardIos;
        public static Dictionary<string, string> DictLeaderboard { get => dictLeaderboard; set => dictLeaderboard = value; }
        public static Dictionary<string, string> DictLeaderboardIos { get => dictLeaderboardIos; set => dictLeaderboardIos = value; }

        #region Helper


        /// <summary>
        /// Reads the compile-time values of public static literal fields whose type is exactly T.
        /// FlattenHierarchy also includes public constants inherited from base types.
        /// </summary>
        static List<T> GetAllPublicConstantValues<T>(this System.Type type)
        {
            return type
                .GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .Where(fi => fi.IsLiteral && !fi.IsInitOnly && fi.FieldType == typeof(T))
                .Select(x => (T)x.GetRawConstantValue())
                .ToList();
        }

        /// <summary>
        /// IsLiteral together with !IsInitOnly keeps const fields and drops static readonly ones,
        /// which are init-only and not literal.
        /// </summary>
        static List<FieldInfo> GetConstants(this System.Type type)
        {
            System.Reflection.FieldInfo[] fieldInfos = type.GetFields(BindingFlags.Public | 
                BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy);

            // this will match c# const or literal fields
            return fieldInfos.Where(fi => fi.IsLiteral && !fi.IsInitOnly).ToList();
        }

        /// <summary>
        /// Appends field names to _list and returns the values in the same order, so index i in
        /// both lists refers to the same field. A constant that is not of type T becomes null
        /// through the as cast.
        /// </summary>
        static List<T> GetConstantsValues<T>(this System.Type type, List<string> _list) where T : class
        {
            var fieldInfos = GetConstants(type);

            foreach (var fi in fieldInfos)
            { 
                _list.Add(fi.Name);
            }

            return fieldInfos.Select(fi => fi.GetRawConstantValue() as T).ToList();
        }
        #endregion

        public static void GetConstantValues()
        {
            List<string> _list = new List<string>();
            List<string> values = new List<string>();
            // Each call replaces the shared map with a new one built from the current GPGSID
            // constants.
            dictLeaderboard = new Dictionary<string, string>();

            values = GetConstantsValues<string>(typeof(GPGSID), _list);

            for (int i = 0; i < values.Count; i++)
            {
                dictLeaderboard.Add(_list[i], values[i]);
            }
        }

        

        #region IDs
        public static Dictionary<string, string> LeaderboardIds()
        {
            Dictionary<string, string> newDict = new System.Collections.Generic.Dictionary<string, string>();
            if(dictLeaderboard == null)
            {
                GetConstantValues();
            }

            foreach (var item in dictLeaderboard)
            {
                if (Exist_Leaderboard(item.Key))
                {
                    newDict.Add(item.Key,item.Value);
                }
            }
            return newDict;
        }

        public static Dictionary<string, string> AchievementIds()
        {
            Dictionary<string, string> newDict = new System.Collections.Generic.Dictionary<string, string>();
            if (dictLeaderboard == null)
            {
                GetConstantValues();
            }

            foreach (var item in dictLeaderboard)
            {
                if (Exist_Achievement(item.Key))
                {
                    newDict.Add(item.Key, item.Value);
                }
            }
            return newDict;
        }

        /// <summary>
        /// The prefix can match anywhere in the key, so leaderboard_score and my_leaderboard_x both
        /// qualify. A key such as achievement_leaderboard_x contains both prefixes and lands in
        /// both result sets.
        /// </summary>
        private static bool Exist_Leaderboard(string str)
        {
            if (str.Contains(_leaderboard))
            {
                return true;
            }
            return false;
        }


        private static bool Exist_Achievement(string str)
        {
            if (str.Contains(_achievement))
            {
                return true;
            }
            return false;
        }
        #endregion
    }

}
