using System.Collections.Specialized;

namespace WelsaRio.Util {
	/// <summary>
	/// Services a host hands to each provider through SetRenraDexHost.
	/// </summary>
	public interface IRenraDexHost {
        void LogMessage(string message);
        double Bandwidth { get;  }
        NameValueCollection Properties { get; }
    }
}
