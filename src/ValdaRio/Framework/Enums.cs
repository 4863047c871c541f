using System;

namespace ValdaRio.Framework
{
    /// <summary>
    /// Online status; the names are the texts the status menus show.
    /// </summary>
    public enum QQStatus : byte
    {
        在线 = 10,
        离线 = 20,
        离开 = 30,
        隐身 = 40,
        忙碌 = 50,
        请勿打扰 = 70
    }

    /// <summary>
    /// The status the account signs in with; the names are the login window's status texts.
    /// </summary>
    public enum LoginMode : byte
    {
        在线 = 10,
        离线 = 20,
        离开 = 30,
        隐身 = 40,
        忙碌 = 50,
        请勿打扰 = 70
    }

    /// <summary>
    /// Notices the server sends, named by command 0x210 and its sub-command.
    /// </summary>
    public enum SystemMessage
    {
        Msg0x210_Sub0x7E_CmpltTwice
    }

    public enum Gender : byte
    {
    }

    [Flags]
    public enum FontFlag : byte
    {
        FontNormal = 0
    }
}
