/*
 * Declares a distinct VaultCommandsEventListener subtype that adds no members of its own.
 */
using Connectivity.Common.SharedLibCSharp;

public class CFileDetailsEventListener : VaultCommandsEventListener
{

};
