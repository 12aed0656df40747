using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Evrifen.Service.Utilities
{
    /// <summary>
    /// String, date and list helpers shared by the library.
    /// </summary>
    public static class Utility
    {
        static readonly Random Random = new Random();

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Folds each run of spaces into one: "on  parle" becomes "on parle".
        /// </summary>
        public static string RemoveBlankSpace(this string value)
        {
            return value == null ? null : Regex.Replace(value, " {2,}", " ");
        }

        /// <summary>
        /// One of the separated choices, at random and as written.
        /// </summary>
        public static string GetRndStr(string choices, string separator)
        {
            var items = choices.Split(new[] { separator }, StringSplitOptions.None);
            lock (Random)
                return items[Random.Next(items.Length)];
        }

        /// <summary>
        /// The part of an e-mail address before '@': "jean.dupont@mail.example" gives "jean.dupont".
        /// </summary>
        public static string GetUserNameOfEmail(string email)
        {
            if (email.IsNullOrEmpty()) return string.Empty;
            var at = email.IndexOf('@');
            return at < 0 ? email : email.Substring(0, at);
        }

        public static DateTime GetDateTime(DateTime dateTime, string timeZoneId)
        {
            return TimeZoneInfo.ConvertTime(dateTime, TimeZoneInfo.FindSystemTimeZoneById(timeZoneId));
        }

        public static DateTime ParisDateTime(DateTime dateTime)
        {
            return GetDateTime(dateTime, "Romance Standard Time");
        }

        /// <summary>
        /// "5,4,3" with ',' gives 5, 4, 3.
        /// </summary>
        public static List<T> ConvertToList<T>(string values, char separator)
        {
            return values.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => (T)Convert.ChangeType(a.Trim(), typeof(T)))
                .ToList();
        }
    }
}
