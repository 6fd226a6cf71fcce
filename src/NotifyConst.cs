/*
 * String keys for update message, download and progress notifications, and for upload and upload
 * progress.
 */
using UnityEngine;

public class NotifyConst
{
    public const string UPDATE_MESSAGE = "UpdateMessage";
    public const string UPDATE_DOWNLOAD = "UpdateDownload";
    public const string UPDATE_PROGRESS = "UpdateProgress";

    public const string UPLOAD = "UpLoad";
    public const string UPLOAD_PROGRESS = "UpLoadProgress";
}
