namespace CydaNix.Data
{
	/// <summary>
	/// A document held in a DocumentList, which keeps at most one per DocumentType.
	/// </summary>
	public class Document
	{
		private string _documentType;

		public Document( string documentType )
		{
			_documentType = documentType;
		}

		public string DocumentType
		{
			get{ return _documentType; }
			set{ _documentType = value; }
		}
	}
}
