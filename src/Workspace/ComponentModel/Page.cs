/*
 * Lists the pages the main form can show; only the download manager exists.
 */
namespace DordeNia.Workspace.ComponentModel
{
    public enum Page
    {
        DownloadManager
    }
}
