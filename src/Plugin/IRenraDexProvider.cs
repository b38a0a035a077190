using System;
using System.Drawing;
using WelsaRio.Util;

namespace WelsaRio.Plugin
{
    /// <summary>
    /// This is the main interface of the plugin provider.
    /// </summary>
    public interface IRenraDexProvider
    {
        /// <summary>
        /// The name of the provider. This is used as the label in the user interface.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Unlike Name, this is not documented as a user-interface label; IRenraDexProviderSettings
        /// declares its own ID, described there as an internal name.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// This will return the current media items that are available to broadcast.
        /// </summary>
        /// <param name="id">The ID of the node to get. Pass in "null" or String.Empty to retreive the root node.</param>
        /// <param name="includeChildren">Whether all of the node's children should be included in the result payload at all levels.</param>
        /// <param name="startIndex">The zero-based index of the first item to retrieve.</param>
        /// <param name="requestCount">The number of items to retrieve.</param>
        /// <returns>A payload that represents the contents of the folder.</returns>
        Payload GetSharedMedia(string id, bool includeChildren, int startIndex, int requestCount);
        
        /// <summary>
        /// An image used to represent this provider.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Returns a URL used for resolving the media link.  This function should only 
        /// be called when it is clear this media will be streamed to help keep the load down.
        /// </summary>
        /// <param name="fileInfo">A SharedMediaFileInfo object that describes the media to be resolved.</param>
        /// <returns>
        /// The actual resolved media URL, otherwise null if the media could not be resolved.
        /// </returns>
        string Resolve(SharedMediaFileInfo fileInfo);

        /// <summary>
        /// This is the interface that a plugin can use to talk to the host.
        /// </summary>
        /// <param name="host">The object that implements the IRenraDexHost interface and allows plugins to talk to the host.</param>
        void SetRenraDexHost(IRenraDexHost host);
    }
}
