/*
 * Internal contract giving access to a browser and a player: window handles, player size, media
 * and translated URLs, zoom level and script calls.
 */
using System;
using System.Drawing;
namespace WelsaRio.RenraDex.Plugin  
{
    internal interface IPluginDirectorService
    {
        void Zoom(int zoomPercent);
        object Browser { get; }
        IntPtr BrowserWindow { get; }
        IntPtr PlayerWindow { get; }
        Size PlayerSize { get; }
        string MediaUrl { get; }
        string TranslatedUrl { get; }
        object ExecuteScriptBlock(string codeBlock);
        object InvokeScriptMethod(string methodName, params object[] args);
    }
}
