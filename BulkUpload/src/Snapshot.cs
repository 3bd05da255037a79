using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace BulkUpload
{
   [AttributeUsage(AttributeTargets.Class)]
   public sealed class SnapshotClassID : Attribute
   {
      public SnapshotClassID(string id)
      {
         m_id = id;
      }

      public string ID
      {
         get
         {
            return m_id;
         }
      }

      private string m_id;
   }

   /// <summary>
   /// The serializer which takes a snapshot for a given object
   /// </summary>
   public class SnapshotSerializer
   {
      #region Overriden Properties
      /// <summary>
      /// Get/Set the complex types list
      /// </summary>
      public ArrayList ComplexTypes
      {
         get
         {
            return m_complexTypes;
         }
         set
         {
            m_complexTypes = value;
         }
      }

      /// <summary>
      /// Get/Set the simple types list
      /// </summary>
      public ArrayList SimpleTypes
      {
         get
         {
            return m_simpleTypes;
         }
         set
         {
            m_simpleTypes = value;
         }
      }

      /// <summary>
      /// Get/Set the Namespace list
      /// </summary>
      public ArrayList ComplexTypeNameSpaces
      {
         get
         {
            return m_complexTypeNameSpaces;
         }
         set
         {
            m_complexTypeNameSpaces = value;
         }
      }
      #endregion

      #region private Fields

      private ArrayList m_complexTypes = new ArrayList();
      private ArrayList m_simpleTypes = new ArrayList();
      private ArrayList m_complexTypeNameSpaces = new ArrayList();
      #endregion

      #region Constructor
      /// <summary>
      /// The constructor of the serializer
      /// </summary>
      /// <param name="obj">The object for which we need 
      /// to take the snapshot</param>
      public SnapshotSerializer(object obj)	//ctor
      {
         m_obj = obj;
         Initialize();
      }
      #endregion

      #region Public Methods

      /// <summary>
      /// Takes the snapshot
      /// </summary>
      /// <param name="bucketName">The name on the bucket on which snapshot will be stored</param>
      /// <param name="bucketVersion">The minor version of the bucket</param>
      /// <param name="parentBucket">The SnapshotBucket reference in which this bucket needs to be stored</param>
      public void TakeSnapshot(string bucketName, string bucketVersion, ref SnapshotBucket parentBucket)
      {
         // The snapshot goes into the bucket passed in; the ref on parentBucket is never
         // reassigned here.
         SerializeObject(m_obj, bucketName, bucketVersion, parentBucket);
      }

      /// <summary>
      /// Clears the static identity table shared by every serializer, so objects already stored are
      /// no longer written as references. Call it before each independent snapshot.
      /// </summary>
      public static void Reset()
      {
         bucket_IdentityHashtable.Clear();
      }

      /// <summary>
      /// Adds a particular type to he complex type list
      /// </summary>
      /// <param name="tp">The type to be added</param>
      public void AddComplexType(System.Type tp)
      {
         if (tp == null)
         {
            return;
         }
         // A type is kept in at most one of the two lists; adding it here moves it from the simple
         // list.
         if (SimpleTypes.Contains(tp))
            SimpleTypes.Remove(tp);

         if (!ComplexTypes.Contains(tp))
            ComplexTypes.Add(tp);
      }

      /// <summary>
      /// Adds a particular type to he simple type list
      /// </summary>
      /// <param name="tp">The type to be added</param>
      public void AddSimpleType(System.Type tp)
      {
         if (tp == null)
         {
            return;
         }
         //If the complTypes list contains the ID, remove it from the list
         if (ComplexTypes.Contains(tp))
            ComplexTypes.Remove(tp);
         if (!SimpleTypes.Contains(tp))
            SimpleTypes.Add(tp);
      }

      /// <summary>
      /// Add a complex type namespace. Any object belonging to the given namespace
      /// and its childs will be serialized.
      /// </summary>
      /// <param name="nameSpace"></param>
      public void AddComplexTypeNameSpace(string nameSpace)
      {
         // Null or empty namespaces are ignored, because an empty prefix would match every
         // namespace in IsComplexDataType.
         if (Connectivity.Common.StringUtils.IsNullOrEmpty(nameSpace))
            return;
         if (!ComplexTypeNameSpaces.Contains(nameSpace))
         {
            ComplexTypeNameSpaces.Add(nameSpace);
         }
      }

      /// <summary>
      /// Remove a complex type namespace from list.
      /// </summary>
      /// <param name="nameSpace"></param>
      public void RemoveComplexTypeNameSpace(string nameSpace)
      {
         if (ComplexTypeNameSpaces.Contains(nameSpace))
         {
            ComplexTypeNameSpaces.Remove(nameSpace);
         }
      }

      /// <summary>
      /// Replace the unaccepted characters in name by '_' to ensure the name is valid as 
      /// Snapshot name or value.
      /// 
      /// </summary>
      /// <param name="name">The original name</param>
      /// <returns>Valid Snapshot Name</returns>
      public static string GetValidSnapshotName(string name)
      {
         if (Connectivity.Common.StringUtils.IsNullOrEmpty(name))
            return null;

         // '+' becomes '_', whitespace becomes '_', letters, digits, '.' and '_' are kept, and
         // every other character is dropped. For example "A+B c-d" gives "A_B_cd".
         string newName = name.Replace('+', '_');
         // The buffer is sized to the input length because the output can never be longer; charNum
         // counts the characters actually written.
         char[] chars = new char[newName.Length];

         int charNum = 0;

         foreach (char c in newName)
         {
            if (char.IsWhiteSpace(c))
            {
               chars[charNum] = '_';
               charNum++;

            }
            else if (char.IsLetterOrDigit(c) || c.Equals('.') || c.Equals('_'))
            {
               chars[charNum] = c;
               charNum++;
            }
         }
         //.. Character that we are not able to replace will be dropped here

         return new String(chars, 0, charNum);

      }

      #endregion

      public static MemberInfo[] FindMemberInfo(object obj)
      {
         System.Type srchType = obj.GetType();
         BindingFlags bFlag;

         // if object to find members is a system type, find all public members 
         // flatten the hierachy also(this is because the basetypes are internal)
         if (srchType.Module.ToString().Equals("CommonLanguageRuntimeLibrary"))
         {
            bFlag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            bFlag |= BindingFlags.GetField | BindingFlags.GetProperty;

         }
         else
         {
            bFlag = FindMemberBindingFlags;
         }
         // The filter gets obj as its criteria argument, so ShouldBeSerialized can look the member
         // up again on the runtime type.
         return srchType.FindMembers(MemberTypes.Field | MemberTypes.Property, bFlag, new MemberFilter(DelegateToSearchCriteria), obj);
      }

      #region Private Methods

      private void Initialize()
      {
         //Add the Base .NET Framework types
         m_complexTypeNameSpaces.Add("Connectivity");
         m_complexTypes.Add(typeof(System.Collections.DictionaryEntry));
         // Only the object-argument constructions of these generic types match by Equals. Other
         // constructions can still match through the Name and Namespace comparison in
         // IsComplexDataType.
         m_complexTypes.Add(typeof(System.Collections.Generic.KeyValuePair<object, object>));
         m_complexTypes.Add(typeof(System.ArraySegment<object>));

         m_simpleTypes.Add(typeof(string));
      }

      //Function to check whether given property is to be snapshot
      //check if any serialize attribute has been applied 
      private static bool DelegateToSearchCriteria(MemberInfo memInfo, object obj)
      {
         return ShouldBeSerialized(memInfo, obj);
      }
      /// <summary>
      /// Function to check whether given member is to be snapshot
      /// Here are the summary of how we take the snapshot
      /// automatically of all public fields
      /// and public properties of complex types.
      /// For simple types do not take the snapshot automatically, but
      /// only of the types that are added in the list. 
      /// Property not having get will be dropped by this snapshot.
      /// We wont take the snapshot of a property marked with snapshotignore attribute.
      /// ReadOnly Fields and literals also will not be serialized.
      /// </summary>
      private static bool ShouldBeSerialized(MemberInfo memInfo, object targetObj)
      {
         MemberTypes kindOfMem = memInfo.MemberType;

         // Ignore attributes are checked first and also found on inherited members, because
         // inherit is true.
         if (memInfo.GetCustomAttributes(typeof(SnapshotIgnoreAttribute), true).Length > 0)
            return false;

         if (MemberTypes.Property == kindOfMem)
         {
            PropertyInfo propInfo = null;
            try
            {
               // GetProperty by name alone throws AmbiguousMatchException when overloads or hidden
               // properties share the name. That case is treated as not serializable.
               propInfo = targetObj.GetType().GetProperty(memInfo.Name);
            }
            catch
            {
               return false;
            }
            if (propInfo == null)
               return false;

            Type propBaseTp = propInfo.PropertyType.BaseType;
            if (propBaseTp != null)
            {
               // Only a type whose direct base is Delegate or MulticastDelegate is excluded, which
               // covers ordinary delegate types.
               if (propBaseTp.Equals(typeof(System.Delegate)) ||
                   propBaseTp.Equals(typeof(System.MulticastDelegate)))
               {
                  return false;
               }
            }

            //should not be indexable
            if (propInfo.GetIndexParameters().Length > 0 || !propInfo.CanRead)
               return false;

            return true;

         }
         else //The member is field
         {
            FieldInfo fieldInfo = null;
            try
            {
               fieldInfo = targetObj.GetType().GetField(memInfo.Name, FindMemberBindingFlags);
            }
            catch
            {
               return false;
            }
            if (fieldInfo == null)
               return false;
            // Readonly and const fields are skipped, as the summary above states.
            if (fieldInfo.IsInitOnly || (fieldInfo.IsLiteral))
               return false;

            System.Type fieldBaseTp = fieldInfo.FieldType.BaseType;
            if (fieldBaseTp != null)
            {
               if (fieldBaseTp.Equals(typeof(System.Delegate)) ||
                     fieldBaseTp.Equals(typeof(System.MulticastDelegate)))
               {
                  return false;
               }
            }
            return true;
         }
      }

      /// <summary>
      /// Do the object serialization
      /// This serializes the chlid buckets also
      /// </summary>
      /// <param name="obj">The object to be serialized</param>
      /// <param name="memName">The name of the member</param>
      /// <param name="version">The member Version</param>
      /// <param name="parentBucket">The parent bucket in which the bucket will be stored</param>
      private void SerializeObject(object obj, string memName, string version, SnapshotBucket parentBucket)
      {
         //Our job is done, exit from here
         if (null == obj)
         {
            // A null value is still recorded under its name, so the bucket keeps a slot for it.
            parentBucket.AddValue(memName, null);
            return;
         }
         else if (IsComplexDataType(obj))
         {
            SerializeComplexObject(obj, memName, version, parentBucket);
         }
         else
         {
            // Simple values are stored as their ToString() text, in the current culture.
            parentBucket.AddValue(memName, obj.ToString());
         }
      }

      /// <summary>
      /// Method exclusively to ionvoke memberinfo
      /// </summary>
      /// <param name="obj"></param>
      /// <param name="bucket"></param>
      private void SerializeMembers(object obj, SnapshotBucket bucket)
      {
         MemberInfo[] memInfo = FindMemberInfo(obj);
         foreach (MemberInfo memInfo2 in memInfo)
         {
            if (null == memInfo2)
               continue;

            //Get the value of the member that has been qualified for serialization
            object memberVal = GetMemberValue(memInfo2.Name, obj);
            // Members are recorded with no version, so their buckets fall back to "1.0".
            SerializeObject(memberVal, memInfo2.Name, null, bucket);
         }
      }
      /// <summary>
      /// This function is called to retrive the value of thr supplied member name
      /// for the given object.
      /// </summary>
      /// <param name="memName">Name of the data member whose value needs to be known</param>
      /// <param name="targetObj">Object on which the member resides</param>
      /// <returns>Value of the retrieved member, on Error returns null</returns>
      private static object GetMemberValue(string memName, object targetObj)
      {
         if (Connectivity.Common.StringUtils.IsNullOrEmpty(memName))
         {
            return null;
         }
         Object retValue = null;
         System.Type objType = targetObj.GetType();
         try
         {
            //Try to  invoke the member and get the member value
            retValue = objType.InvokeMember(memName,
                 InvokeMemberBindingFlags,
                 null,//Default Binder
                 targetObj,
                 new object[] { });
         }
         catch
         {
            return null;
         }
         return retValue;
      }

      /// <summary>
      /// Tell whether the object is ComplexDataType
      /// </summary>
      /// <param name="obj">obj to check</param>
      /// <returns>true if complex data otherwise false</returns>
      private bool IsComplexDataType(object obj)
      {
         Type objType = obj.GetType();
         foreach (System.Type tp in SimpleTypes)
         {
            // Enums count as simple only when SimpleTypes has at least one entry, because the test
            // sits inside the loop. Initialize always adds string, so this holds by default.
            if (objType.Equals(tp) || (objType.Name.Equals(tp.Name) && (objType.Namespace.Equals(tp.Namespace))) || objType.IsEnum)
            {
               return false;
            }
         }

         //if no match against the simple types are found then check for the Complex Types
         foreach (System.Type tp in ComplexTypes)
         {
            // Any IEnumerable counts as complex once ComplexTypes is non-empty, so strings are
            // only kept simple because the simple list is checked first.
            if (objType.Equals(tp) || (objType.Name.Equals(tp.Name) && (objType.Namespace.Equals(tp.Namespace)) || (obj is System.Collections.IEnumerable)))
            {
               return true;
            }
         }

         string objNameSpace = objType.Namespace ?? string.Empty;
         //if no match against the complex types are found then check for the Complex Types Namespace
         foreach (string nameSpace in ComplexTypeNameSpaces)
         {
            int len = nameSpace.Length;
            // This is a plain prefix match, so "Connectivity" also matches a namespace such as
            // "ConnectivityX". A type with no namespace is treated as having an empty one.
            if (objNameSpace.Length >= len && objNameSpace.Substring(0, len).Equals(nameSpace))
            {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Serializes a Complex object
      /// </summary>
      /// <param name="obj"></param>
      /// <param name="memName"></param>
      private void SerializeComplexObject(object obj, string memName, string version, SnapshotBucket parentBucket)
      {
         // Identity is keyed on the object reference, so only the same instance is written as a
         // reference to the first one.
         if (bucket_IdentityHashtable.ContainsKey(obj))
         {
            // This object has been serialized once
            string refToName = bucket_IdentityHashtable[obj] as string;

            // A repeated object is written as "refto_" plus the member name it was first stored
            // under. A table entry with a null name gives a null value.
            parentBucket.AddValue(memName, refToName != null ? "refto_" + refToName : null);
            return;
         }

         //store snapshot
         bucket_IdentityHashtable.Add(obj, memName);

         //first check if it supports IXmLSnapshotProvider
         IXmlSnapshotProvider provider = obj as IXmlSnapshotProvider;
         if (provider != null)
         {
            provider.TakeSnapshot(parentBucket.AddBucket(memName, provider.SnapshotVersion));
            return;
         }

         //or check for an IEnumerable collection
         System.Collections.IEnumerable collection = obj as System.Collections.IEnumerable;
         if (collection != null)
         {
            SnapshotBucket subBucket = null;
            System.Collections.IEnumerator it = collection.GetEnumerator();
            if (it == null)
            {
               // Invalid enumerator
               return;
            }
            // The first MoveNext only checks for emptiness; a fresh enumerator is then taken for
            // the items.
            if (it.MoveNext())
            {
               subBucket = new SnapshotBucket(memName, Connectivity.Common.StringUtils.IsNullOrEmpty(version) ? "1.0" : version);
               parentBucket.AddBucket(subBucket);
               it = collection.GetEnumerator();
            }
            else
            {
               // An empty collection is written as the value "none", not as an empty bucket.
               parentBucket.AddValue(memName, "none");
               return;
            }
            int i = 0;
            while (it.MoveNext())
            {
               object curObject = it.Current;
               // Items are named after the member plus their zero-based position, for example
               // "Files.0" and "Files.1".
               SerializeObject(curObject, memName + "." + i.ToString(), "1.0", subBucket);
               ++i;
            }

         }
         else
         {
            SnapshotBucket subBucket = new SnapshotBucket(memName, Connectivity.Common.StringUtils.IsNullOrEmpty(version) ? "1.0" : version);
            parentBucket.AddBucket(subBucket);
            SerializeMembers(obj, subBucket);
         }
      }
      #endregion


      //.. Fields

      static Hashtable bucket_IdentityHashtable = new Hashtable(new ReferenceComparer());

      private sealed class ReferenceComparer : IEqualityComparer
      {
         public new bool Equals(object x, object y)
         {
            return object.ReferenceEquals(x, y);
         }

         public int GetHashCode(object obj)
         {
            return RuntimeHelpers.GetHashCode(obj);
         }
      }

      //Private Fields
      object m_obj;

      /// <summary>
      /// Static and not readonly, so a change here affects every serializer and both FindMemberInfo
      /// and ShouldBeSerialized.
      /// </summary>
      static System.Reflection.BindingFlags FindMemberBindingFlags = System.Reflection.BindingFlags.Public |
                                       System.Reflection.BindingFlags.Instance |
                                       System.Reflection.BindingFlags.Static |
                                       System.Reflection.BindingFlags.GetField |
                                       System.Reflection.BindingFlags.GetProperty;

      //Flags used to retrieve the value of the member(property/Field)
      const BindingFlags InvokeMemberBindingFlags =
           BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance |
           BindingFlags.Static | BindingFlags.GetProperty |
           BindingFlags.GetField;

      //The Flags used to get the member info of the system type objects
      const BindingFlags SystemTypeBindingFlags =
           BindingFlags.Public | BindingFlags.Instance |
           BindingFlags.Static | BindingFlags.GetProperty |
           BindingFlags.GetField;
   }
}
