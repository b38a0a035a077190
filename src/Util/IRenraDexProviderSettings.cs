/*
 * Describes a provider for display and, where RequiresLogin is true, lets credentials be checked
 * through TestLogin.
 */
using System.Drawing;

namespace WelsaRio.Util {
	public interface IRenraDexProviderSettings {
		Image Image {get;}
		string Link {get;}
		string DisplayName {get;}
		string Description {get;}
		bool RequiresLogin {get;}
		bool TestLogin (string username,string password);
	}
}
