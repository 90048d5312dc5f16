namespace DorvaRo
{
    /// <summary>
    /// Stages of a firmware upgrade: None until an upgrade starts; Uploading while the firmware
    /// goes to the headset; Uplaoded when it has reached it; Upgrading once the headset, taken
    /// off, applies it.
    /// </summary>
    public enum UpgradeStatus
    {
        None,
        Uploading, //上传中
        Uplaoded, //上传完成
        Upgrading, //升级中
    }
}
