/*
 * Adds the indirect-references switch and a typed Open to IInventorApplication.
 */
namespace Connectivity.Services.Inventor.Apprentice
{

    public interface IApprenticeServer : IInventorApplication
    {
        bool IndirectReferences { get; set; }

        ApprenticeDocument Open(string fileFullPath);
    }
}
