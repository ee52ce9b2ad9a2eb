/*
 * Flags combining ten follow-up actions, one bit each from 2 (ClearInput) to 1024
 * (SetHostDefaultData); None is 0.
 */
using System;

namespace DordeNia.DownloadManager
{
    [Flags]
    public enum RequiredActions
    {
        None = 0,

        ClearInput = 0x1 << 1,

        UpdateInput = 0x1 << 2,

        AddEmptyDownload = 0x1 << 3,

        UpdateLink = 0x1 << 4,

        UpdateLinkList = 0x1 << 5,

        SetCredentials = 0x1 << 6,

        ClearCredentials = 0x1 << 7,

        SetRenameValue = 0x1 << 8,

        ClearRenameValue = 0x1 << 9,

        SetHostDefaultData = 0x1 << 10
    }
}
