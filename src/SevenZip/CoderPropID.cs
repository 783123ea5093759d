namespace SevenZip
{
    /// <summary>
    /// propIDs and properties are parallel arrays: properties[i] is the value for propIDs[i].
    /// </summary>
    public interface ISetCoderProperties {
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	};

	public interface IWriteCoderProperties {
		void WriteCoderProperties(System.IO.Stream outStream);
	}
	
	/// <summary>
	/// Takes the byte block that WriteCoderProperties writes on the encoding side.
	/// </summary>
	public interface ISetDecoderProperties {
        void SetDecoderProperties(byte[] properties);
	}

    public interface ICodeProgress
    {
        /// <summary>
        /// Callback progress.
        /// </summary>
        /// <param name="inSize">
        /// Input size. -1 if unknown.
        /// </param>
        /// <param name="outSize">
        /// Output size. -1 if unknown.
        /// </param>
        void SetProgress(System.Int64 inSize, System.Int64 outSize);
    };
}
