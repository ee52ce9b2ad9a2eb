/*
 * Conditions for removing a file: failed or aborted, only failed, only aborted, or never; values 0
 * to 3.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum RemoveFileCondition
    {
        [EnumName("RemoveFileCondition.FailedAborted")]
        FailedAborted,

        [EnumName("RemoveFileCondition.FailedOnly")]
        FailedOnly,

        [EnumName("RemoveFileCondition.AbortedOnly")]
        AbortedOnly,

        [EnumName("RemoveFileCondition.Never")]
        Never
    }
}
