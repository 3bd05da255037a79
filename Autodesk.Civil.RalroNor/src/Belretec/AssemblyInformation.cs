namespace Autodesk.Belretec
{
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.CompilerServices;

  internal class AssemblyInformation
  {
    public const string BuildTag = "C3D_17Main_Prod64_656.0";
    public const string Comments = "";
    public const string CompanyName = "Autodesk, Inc.";
    public const string ProductName = "AutoCAD Civil 3D";
    public const string ProductVersion = "11.0.656.0";
    public const string LegalTrademarks = "";
    public const string CopyrightNotice = "©Autodesk, Inc. 1998-2016. All rights reserved.";
    public const string FileVersion = "11.0.656.0";
    /// <summary>
    /// This constructor does nothing. Every member is a const, and consts are implicitly static, so
    /// callers read them through the type without creating an instance.
    /// </summary>
    public AssemblyInformation()
    {
    }
  }
}
