using System.IO;
namespace ProtoBuf {
    /// <summary>
    /// Represents an active extension trunk to a protobuf serializable object.
    /// </summary>
    public interface IExtension {
        /// <summary>
        /// Begins appending content to this extension trunk
        /// </summary>
        /// <returns>A stream where content can be appended.</returns>
        Stream BeginAppend();

        /// <summary>
        /// Ends appending content to this extension trunk
        /// </summary>
        /// <param name="stream">The stream returned by BeginAppend.</param>
        /// <param name="commit">True to persist the appended data, false to discard it.</param>
        void EndAppend(Stream stream, bool commit);

        /// <summary>
        /// Begins reading data from this extension trunk
        /// </summary>
        /// <returns>A stream containing the extension data.</returns>
        Stream BeginQuery();

        /// <summary>
        /// Ends reading data from this extension trunk.
        /// </summary>
        /// <param name="stream">The stream returned from BeginQuery.</param>
        void EndQuery(Stream stream);

        /// <summary>
        /// Retrieves the length of the current extension trunk
        /// </summary>
        /// <returns>Number of bytes stored in the current trunk.</returns>
        int GetLength();
    }
    /// <summary>
    /// Represents an object capable of providing access to additional fields records that
    /// are not part of the default data-contract
    /// </summary>
    public interface IExtensible {
        /// <summary>
        /// Obtains or creates the extension field store suitable for this instance
        /// </summary>
        /// <param name="createIfMissing">Indicates whether a new store should be
        /// created if one does not already exist</param>
        /// <returns>The requested store (null if not created and not requested)</returns>
        IExtension GetExtensionObject(bool createIfMissing);
    }
}
