/*
 * Gets and sets the current profile by name, and starts a download of data files.
 */
namespace KillerService
{
    public interface IConfigurationFileManager
    {
        bool GetCurrentProfile(out string strProfile);
        bool SetCurrentProfile(string strProfile);
        bool DownloadDataFiles();
    }
}
