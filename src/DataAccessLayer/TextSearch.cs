/*
 * Strips Greek accent marks and turns final sigma into ordinary sigma by swapping characters
 * through two parallel arrays, and can also uppercase the result. The two-argument overload
 * delegates to the one-argument one. That method builds a new string only when the input contains
 * an accented character, and otherwise returns the input unchanged.
 */
using System;
using System.Linq;
using System.Text;

namespace SalesOrders.DataAccessLayer
{
    public class TextSearch
    {
        /// <summary>
        /// Paired by index with replacementArray: the character at position i here becomes the one
        /// at position i there, so both arrays must keep the same length and order.
        /// </summary>
        static char[] accentsArray = { 'ά', 'έ', 'ί', 'ό', 'ύ', 'ή', 'ς', 'ώ', 'Ά', 'Έ', 'Ί', 'Ό', 'Ύ', 'Ή', 'Ώ' };
        static char[] replacementArray = { 'α', 'ε', 'ι', 'ο', 'υ', 'η', 'σ', 'ω', 'Α', 'Ε', 'Ι', 'Ο', 'Υ', 'Η', 'Ω' };

        /// <summary>
        /// Uppercases after stripping, so "Καλημέρα" first becomes "Καλημερα" and then "ΚΑΛΗΜΕΡΑ".
        /// </summary>
        public static string RemoveTonous(string text, bool upper )
        {
            if (upper)
               return RemoveTonous(text).ToUpper();
            else
               return RemoveTonous(text);
        }
        public static string RemoveTonous(string accentedStr)
        {
            char[] replacementCharArray = replacementArray;
            char[] charArray = accentsArray;

            string s1 = new string(replacementArray).ToUpper();
            char[] replacementCharArrayUpper = s1.ToCharArray();

            s1 = new string(charArray).ToUpper();
            char[] charArrayUpper = s1.ToCharArray();

            StringBuilder sb = new StringBuilder();

            // A null string throws here, and IndexOfAny lets text without accents skip the copy.
            if (charArray != null && replacementCharArray != null && accentedStr.IndexOfAny(charArray) > -1)
            {
                sb.Length = 0;
                sb.Append(accentedStr);
                for (var i = 0; i < charArray.Length; i++)
                {
                    sb.Replace(charArray[i], replacementCharArray[i]);
                }

                return sb.ToString();
            }

            else if (charArray != null && replacementCharArray != null && accentedStr.IndexOfAny(charArrayUpper) 
                      > -1)
            {
                sb.Length = 0;
                sb.Append(accentedStr);
                for (var i = 0; i < charArrayUpper.Length; i++)
                {
                    sb.Replace(charArrayUpper[i], replacementCharArrayUpper[i]);
                }
                return sb.ToString();
            }
            
            else
                return accentedStr;
        }
    }
}
