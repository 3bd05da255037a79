/*
 * Stateless helper methods, many of them extension methods, for collection comparison, file name
 * escaping, named mutexes, null-tolerant event raising, and parsing GUIDs, versions and URIs. None
 * of the methods share fields, so each one can be called on its own in any order. Several
 * comparers treat null and empty collections as equal, but they differ on whether counts and
 * duplicates matter. Parsing helpers catch exceptions and return a fallback value such as
 * Guid.Empty or null instead of throwing.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Security.AccessControl;
using PSInspect;

namespace PSInspector
{
    public static class Utils
    {
        /// <summary>
        /// Comparision condition for utils list method
        /// </summary>
        /// <typeparam name="T">Type of items int list</typeparam>
        /// <param name="t1">First list item of comparing</param>
        /// <param name="t2">Second list item of comparing</param>
        /// <returns>True if compare successfull</returns>
        public delegate bool Compare<T>(T t1, T t2);

        /// <summary>
        /// Adds the items of <paramref name="list2"/> to <paramref name="list1"/> preventing duplication of elements (only for unique elements)
        /// </summary>
        /// <typeparam name="T">The type of lists elements</typeparam>
        /// <param name="list1">First list. Can be empty. Cannot be null</param>
        /// <param name="list2">Second list, the consisted elements of that will be added to the first list. Can be empty. Can be null</param>
        /// <returns>Returns <paramref name="list1"/></returns>
        public static ICollection<T> AddToFirst<T>(ICollection<T> list1, ICollection<T> list2)
        {
            // list1 must not be null. A null or empty list2 returns list1 untouched. Because each
            // item is checked against list1 as it grows, repeats inside list2 are added only once,
            // while duplicates already in list1 stay.
            if (!list2.IsNullOrEmpty())
            {
                foreach (var item in list2)
                {
                    if (!list1.Contains(item))
                        list1.Add(item);
                }
            }
            return list1;
        }

        /// <summary>
        /// Compares two enumerables with lambda instead of <see cref="IEqualityComparer"/>
        /// </summary>
        /// <typeparam name="T">enumerable type</typeparam>
        public static bool CompareTo<T>(this IEnumerable<T> coll1, IEnumerable<T> coll2)
        {
            // The default comparer calls Equals on the element taken from coll2, so coll2 must not
            // contain null elements.
            return CompareTo(coll1, coll2, new LambdaEqualityComparer<T>((x, y) => x.Equals(y)));
        }

        /// <summary>
        /// IListComparer - efficient to check whether enumeration contains differences
        /// </summary>
        public static bool CompareTo<T>(this IEnumerable<T> coll1, IEnumerable<T> coll2, IEqualityComparer<T> comp)
        {

            // Null and empty collections count as equal to each other.
            if (coll1 == null || coll1.Count() == 0)
                return (coll2 == null || coll2.Count() == 0);

            if (coll2 == null || coll2.Count() == 0)
                return false;

            if (coll1.Count() != coll2.Count())
                return false;

            // This is a multiset comparison: each match is removed from a working copy, so
            // duplicates must occur equally often. For {1,1,2} against {1,2,2}, the first 1
            // removes index 0, leaving {2,2}, and the second 1 finds nothing, so the result is
            // false.
            List<T> workingListCopy = (coll2.Select(x => x)).ToList();
            foreach (T itemOne in coll1)
            {
                int firstEqualCollTwoIndex = workingListCopy.FindIndex(x => comp.Equals(x, itemOne));
                if (firstEqualCollTwoIndex != -1)
                {
                    workingListCopy.RemoveAt(firstEqualCollTwoIndex);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Corrects file name if need
        /// </summary>
        /// <param name="fileName">data  for file</param>
        /// <returns>name of file</returns>
        public static string CorrectFilename(string fileName)
        {
            return CorrectFilePath(fileName, Path.GetInvalidFileNameChars());
        }

        /// <summary>
        /// Corrects file path if need
        /// </summary>
        /// <param name="fileNameFromTitle">data for file</param>
        /// <param name="invalid">chars should be changed</param>
        /// <returns>path to file</returns>
        public static string CorrectFilePath(string fileNameFromTitle, char[] invalid)
        {
            foreach (char item in invalid)
            {
                if (fileNameFromTitle.Contains(item.ToString()))
                {
                    // Each invalid character becomes '%' followed by its decimal code. For
                    // example, with ':' in the invalid set, "a:b" becomes "a%58b". Existing '%'
                    // characters are not altered.
                    fileNameFromTitle = fileNameFromTitle.Replace(item.ToString(), "%" + ((int)item).ToString());
                }
            }

            return fileNameFromTitle;
        }

        public static T CorrentDuplicationByIndex<T>(T startItem, Func<T, bool> isContains, Func<T, int, T> GenerateNext)
        {
            T ret = startItem;
            int i = 0;
            // GenerateNext receives the previous candidate, not startItem, along with a counter
            // starting at 1. If it appends the counter and "a" and "a1" are both taken, the
            // candidates run "a", "a1", "a12". The loop never ends if isContains always returns
            // true.
            while (isContains(ret))
            {
                i++;
                ret = GenerateNext(ret, i);
            }
            return ret;
        }

        /// <summary>
        /// Create mutex accessible for everyone
        /// </summary>
        /// <param name="bOwned">bOwned parameter of Mutex constructor</param>
        /// <param name="strName">strName parameter of Mutex constructor</param>
        /// <param name="bCreatedNew">bCreatedNew parameter of Mutex constructor</param>
        public static Mutex CreateMutex(bool bOwned, string strName, out bool bCreatedNew)
        {
            try
            {
                MutexSecurity mutSec = new MutexSecurity();

                // The SDDL string sets a DACL with one allow entry for the world (Everyone) SID,
                // so processes under other accounts can open the mutex.
                mutSec.SetSecurityDescriptorSddlForm("D:(A;;FA;;;WD)");

                return new Mutex(bOwned, strName, out bCreatedNew, mutSec);
            }
            catch
            {
                // If building the secured mutex throws, the mutex is created with default
                // security. bCreatedNew is assigned on either path.
                return new Mutex(bOwned, strName, out bCreatedNew);
            }
        }

        public static IEnumerable<T> Ensure<T>(this IEnumerable<T> lst)
        {
            return lst.EnsureOfType<T>();
        }

        public static string EnsureGetDirectory(String strPath)
        {
            // File.GetAttributes throws if strPath does not exist. For an existing file, the
            // parent directory is returned.
            if ((File.GetAttributes(strPath) & FileAttributes.Directory) != FileAttributes.Directory)
            {
                return Path.GetDirectoryName(strPath);
            }
            return strPath;
        }

        public static IEnumerable<T> EnsureOfType<T>(this IEnumerable lst)
        {
            // A null source yields an empty sequence. OfType also drops null elements and any
            // element that is not a T.
            return (lst != null) ? lst.OfType<T>() : Enumerable.Empty<T>();
        }

        public static string EnsureToString(this object value)
        {
            return (value != null) ? value.ToString() : string.Empty;
        }

        public static bool ExistsInCollection<T>(System.Collections.ICollection lst, Predicate<T> match)
        {
            // Each element is cast to T, so an element of another type throws
            // InvalidCastException.
            foreach (T val in lst)
            {
                if (match(val))
                    return true;
            }
            return false;
        }

        public static T Find<T>(ICollection<T> lst, Predicate<T> match)
        {
            foreach (T val in lst)
            {
                if (match(val))
                    return val;
            }
            // Returns default(T) when nothing matches, which cannot be told apart from a matching
            // element equal to default(T).
            return default(T);
        }

        public static T Find<T>(ICollection lst, Predicate<T> match)
        {
            foreach (T val in lst)
            {
                if (match(val))
                    return val;
            }
            return default(T);
        }

        /// <summary>
        /// If inner exception exists, returns inner exceptions message, otherwise returns exceptions message
        /// </summary>
        /// <param name="ex">exception to get message from</param>
        /// <returns>message from exception</returns>
        public static string GetMessageEx(this Exception ex)
        {
            string msg = string.Empty;
            if (ex == null)
                return msg;

            // Only one level is unwrapped. An inner exception with an empty message falls back to
            // the outer message.
            if ((ex.InnerException != null) && (!string.IsNullOrEmpty(ex.InnerException.Message)))
                msg = ex.InnerException.Message;
            else
                msg = ex.Message;

            return msg;
        }

        public static string GetNowTimeString()
        {
            // Fields are not zero-padded and each is read from a separate DateTime.Now call. At
            // 9:05:03.007 the result is " 9:5:3:7".
            return " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond;
        }

        public static string GetQuotedValue(string strValue)
        {
            // Doubles every single quote and wraps the value, so "it's" becomes "'it''s'".
            // strValue must not be null.
            return string.Format("'{0}'", strValue.Replace("'", "''"));
        }

        /// <summary>
        /// Invokes using eventHandler.Invoke_ex method Null-free
        /// </summary>
        /// <param name="_h">eventhandler</param>
        /// <param name="_this">sender</param>
        public static void InvokeEx(this EventHandler _h, object _this)
        {
            EventHandler eventHandler = _h;
            if (eventHandler == null)
                return;
            eventHandler(_this, EventArgs.Empty);
        }

        /// <summary>
        /// Invokes using eventHandler.Invoke_ex method Null-free (with the second argument emptying)
        /// </summary>
        /// <typeparam name="TEventArgs">event type arg</typeparam>
        /// <param name="_h">eventhandler</param>
        /// <param name="_this">sender</param>
        public static void InvokeEx<TEventArgs>(this EventHandler<TEventArgs> _h, object _this) where
            TEventArgs : EventArgs
        {
            EventHandler<TEventArgs> eventHandler = _h;
            if (eventHandler == null)
                return;
            // default(TEventArgs) is null for reference types, so handlers receive null, not an
            // empty args object.
            eventHandler(_this, default(TEventArgs));
        }

        /// <summary>
        /// Invokes using eventHandler.Invoke_ex method Null-free
        /// </summary>
        /// <typeparam name="TEventArgs">event type argument</typeparam>
        /// <param name="_h">event handler</param>
        /// <param name="_this">sender</param>
        /// <param name="_e">event arguments</param>
        public static void InvokeEx<TEventArgs>(this EventHandler<TEventArgs> _h, object _this, TEventArgs _e) where
            TEventArgs : EventArgs
        {
            EventHandler<TEventArgs> eventHandler = _h;
            if (eventHandler == null)
                return;
            eventHandler(_this, _e);
        }

        /// <summary>
        /// Invokes using eventHandler.Invoke_ex method Null-free
        /// </summary>
        /// <param name="_h">event handler</param>
        /// <param name="_this">sender</param>
        /// <param name="_e">event arguments</param>
        public static void InvokeEx(this EventHandler _h, object _this, EventArgs _e)
        {
            EventHandler eventHandler = _h;
            if (eventHandler == null)
                return;
            eventHandler(_this, _e);
        }

        public static bool IsContains<T>(List<T> lst1, List<T> lst2)
        {
            // A null lst2 counts as contained in anything. A null lst1 contains only an empty
            // lst2.
            if (lst2 != null)
            {
                if (lst1 == null)
                    return (lst2.Count == 0);

                if (lst2.Count > lst1.Count)
                    return false;

                // This is a subset test by membership, so repeats in lst2 are not counted. {1,2}
                // contains {1,1}, but the count check above makes {1} against {1,1} false.
                foreach (T item in lst2)
                {
                    if (!lst1.Contains(item))
                        return false;
                }
            }
            return true;
        }

        public static bool IsDynamicModule(string str)
        {
            // Both patterns look for a GUID-shaped 8-4-4-4-12 run of word characters. The first
            // pattern matches "tmp_" plus that run anywhere in str; the second requires the whole
            // string to be that run.
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"tmp_\w{8}-\w{4}-\w{4}-\w{4}-\w{12}") ||
                   System.Text.RegularExpressions.Regex.IsMatch(str, @"^\w{8}-\w{4}-\w{4}-\w{4}-\w{12}$");
        }

        public static bool IsEqualsEnumerables<T>(this IEnumerable<T> standart, IEnumerable<T> compares, Func<T, T, bool> isEqual)
        {
            // Only the first standart.Count() pairs are compared. Extra trailing items in compares
            // are not checked, so [1,2] against [1,2,3] returns true.
            if (standart.Count() > compares.Count()) return false;
            using (var s = standart.GetEnumerator())
            using (var c = compares.GetEnumerator())
                while (s.MoveNext() && c.MoveNext())
                    if (!isEqual(s.Current, c.Current)) return false;
            return true;
        }

        public static bool IsEqualsUniqueItemsLists<T>(List<T> lst1, List<T> lst2)
        {
            if ((lst1 == null && lst2 != null) || (lst2 == null && lst1 != null))
                return false;
            if (lst1 == null)
                return true;
            // Equal counts plus membership of each lst1 item in lst2. With duplicates, [1,1,2]
            // against [1,2,2] also returns true.
            if (lst1.Count != lst2.Count)
                return false;
            foreach (T item in lst1)
            {
                if (!lst2.Contains(item))
                    return false;
            }
            return true;
        }

        public static bool IsListEquals<T>(List<T> lst1, List<T> lst2, Utils.Compare<T> compare)
        {

            if (lst1.IsNullOrEmpty())
            {
                return lst2.IsNullOrEmpty();
            }
            if (lst2.IsNullOrEmpty())
                return false;

            // Each item needs a match on the other side, checked in both directions, but counts
            // are never compared. [1] against [1,1] returns true, and null equals empty.
            foreach (T item in lst1)
            {
                if (!lst2.Exists(val => compare(item, val)))
                    return false;
            }
            foreach (T item in lst2)
            {
                if (!lst1.Exists(val => compare(item, val)))
                    return false;
            }
            return true;
        }

        public static bool IsListEqualsItem<T>(List<T> lst, T item, Utils.Compare<T> compare)
        {
            // A null or empty list matches a null item. Otherwise the list must hold exactly one
            // element, which is passed to compare.
            if (lst.IsNullOrEmpty() && item == null)
                return true;
            if (lst == null || lst.Count != 1)
                return false;

            return compare(lst[0], item);
        }

        /// <summary>
        /// Checks whether the module name of the current process contains "ScriptEditor"
        /// </summary>
        /// <returns>result of checking</returns>
        public static bool IsScriptEditor()
        {
            const string strScriptEditorModuleName = "ScriptEditor";
            // A case-insensitive substring test on the main module's file name. It does not need
            // to be an exact name match.
            int indexOfScriptEditor = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.IndexOf(strScriptEditorModuleName, StringComparison.InvariantCultureIgnoreCase);

            return !(indexOfScriptEditor == -1);
        }

        public static bool IsTypeGuid(IItem item)
        {
            Guid gitem;
            bool result = false;
            // A Type string that parses to Guid.Empty counts as not a GUID.
            if (TryParseGuid(item.Type, out gitem) && !gitem.Equals(Guid.Empty))
            {
                result = true;
            }

            return result;
        }

        public static T Max<T>(T o1, T o2, IComparer<T> comparer)
        {

            // On a tie (Compare returns 0), Max returns o1 and Min returns o2.
            if (comparer.Compare(o1, o2) < 0)
                return o2;
            else
                return o1;

        }

        public static T Min<T>(T o1, T o2, IComparer<T> comparer)
        {

            if (comparer.Compare(o1, o2) < 0)
                return o1;
            else
                return o2;

        }

        public static Mutex OpenMutex(string name)
        {
            Mutex m = null;
            try
            {
                // Any failure, such as a missing mutex or denied access, is swallowed and null is
                // returned.
                m = Mutex.OpenExisting(name);
            }
            catch { }
            return m;
        }

        public static Guid ParseGuid(string s)
        {
            Guid guidItem;

            // The success flag is ignored, so an unparsable string yields Guid.Empty.
            TryParseGuid(s, out guidItem);

            return guidItem;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static T Replace<T>(this List<T> lst, T src, T dst) where T : class
        {
            if (lst != null)
            {
                // Only the first occurrence, found with IndexOf, is replaced. dst is returned even
                // when src is absent or lst is null.
                var idx = lst.IndexOf(src);
                if (idx != -1)
                {
                    lst.RemoveAt(idx);
                    lst.Insert(idx, dst);
                }
            }
            return dst;
        }

        /// <summary>
        /// Parses string to version
        /// </summary>
        /// <param name="str">string with version to parse</param>
        /// <returns>version</returns>
        public static Version StringToVersion(string str)
        {
            Version vers = null;

            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    // Version requires two to four numeric components, so "1" or "abc" throws and
                    // is turned into null, the same result as an empty input.
                    vers = new Version(str);
                }
            }
            catch { }

            return vers;
        }

        /// <summary>
        /// Converts uri to Regex.Match object
        /// </summary>
        /// <param name="uri">uri to convert from</param>
        /// <returns>Regex.Match object with uri</returns>
        public static System.Text.RegularExpressions.Match ToMatch(this Uri uri)
        {
            return System.Text.RegularExpressions.Regex.Match(uri.ToString(), @"^(([^:/?#]+):)?(//([^/?#]*))?([^?#]*)(\?([^#]*))?(#(.*))?");
        }

        public static bool TryParseGuid(string s, out Guid result)
        {
            bool success = false;

            result = System.Guid.Empty;

            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    // Any format the Guid constructor accepts succeeds. Any exception leaves
                    // result as Guid.Empty and returns false.
                    var g = new System.Guid(s);
                    result = g;
                    success = true;
                }
                catch (Exception)
                {
                    // not successful
                }
            }
            return success;
        }

        public delegate void DicWalkDelegate<T1, T2>(T1 key, T2 val);

        public static void WalkDirectory<T1, T2>(Dictionary<T1, T2> dic, DicWalkDelegate<T1, T2> DicDelegate)
        {
            // The delegate must not add or remove keys in dic, because changing the dictionary
            // during foreach throws.
            foreach (KeyValuePair<T1, T2> item in dic)
            {
                DicDelegate(item.Key, item.Value);
            }
        }

        public static IEnumerable WhereIs(this IEnumerable collection, Func<object, bool> Is)
        {
            // This is a lazy iterator: nothing runs until the result is enumerated, and a null
            // collection yields no items.
            if (collection != null)
            {
                var enumerator = collection.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var next = enumerator.Current;
                    if (Is(next))
                        yield return next;
                }
            }
        }
    }
}
