// Stand-in for the native property-manager library (FBPx): the types 079's C++/CLI glue
// declares fields and results of. The glue holds the manager only by pointer and calls none of
// its methods, so the structs carry nothing.
public struct FBPxPropertyManager
{
}

public struct FBPxPropertyFilenameSupport
{
}

/// <summary>The property value types the glue maps type names to.</summary>
public enum eFBxPropertyType
{
    kFBxPropertyType_Char,
    kFBxPropertyType_Double,
    kFBxPropertyType_Integer,
    kFBxPropertyType_Bool,
    kFBxPropertyType_DateTime,
    kFBxPropertyType_Image,
}
