/*
 * A media source that has a name and an image, returns paged Payload results and resolves files to
 * strings.
 */
using System.Drawing;

namespace WelsaRio.Util {
    public interface IRenraDexProvider {
		string Name { get; }
		Payload GetSharedMedia (string id,bool includeChildren,int startIndex,int requestCount);
        Image Image { get; }
        string Resolve(SharedMediaFileInfo fileInfo);
		void SetRenraDexHost(IRenraDexHost host);
    }

}
