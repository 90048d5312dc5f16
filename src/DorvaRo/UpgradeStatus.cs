namespace DorvaRo
{
    /// <summary>
    /// Stages of a firmware upgrade: None until an upgrade starts; Uplaoded when the firmware has
    /// reached the headset; Upgrading once the headset, taken off, applies it.
    /// </summary>
    public enum UpgradeStatus
    {
        None,
        Uplaoded, //上传完成
        Upgrading, //升级中
    }
}
