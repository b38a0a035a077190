/*
 * Abstract PluginProvider subclass that adds only a public parameterless constructor and no
 * members of its own.
 */
using System.Windows.Forms;

namespace WelsaRio.RenraDex.Plugin
{
    public abstract class ScriptProvider : PluginProvider
    {
        public ScriptProvider()
        {
        }
    }
}
