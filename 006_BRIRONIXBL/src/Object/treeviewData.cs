using System;
using System.Collections.Specialized;
using BRIRONIX.DL.DC;

namespace BRIRONIX.BL.Object
{
	/// <summary>
	/// Summary description for TreeViewData.
	/// </summary>
	public class TreeViewData
	{
		#region Fields

		private long _ID = 0;
		private long _ParentID = 0;
		private bool _IsAdded = false;
		private bool _Selected = false;
		private string _Name = string.Empty;
		/// <summary>
		/// Attributes starts as an empty collection rather than null, so callers can add to it
		/// without a check.
		/// </summary>
		private NameValueCollection _Attributes = new NameValueCollection();
		private string _ImageUrl = string.Empty;
		private string _ChildImage = string.Empty;
		private string _ImageExpanded = String.Empty;
		/// <summary>
		/// HasChild defaults to true, so a node is treated as expandable until a caller sets it to
		/// false.
		/// </summary>
		private bool _HasChild = true;
		private string _Category = string.Empty;

		#endregion

		#region Properties

		/// <summary>
		/// Name
		/// </summary>
		[DbField("xName")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// ID
		/// </summary>
		[DbField("xID")]
		public Int64 ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		/// <summary>
		/// Parent ID
		/// </summary>
		[DbField("xParentID")]
		public Int64 ParentID
		{
			get { return _ParentID; }
			set { _ParentID = value; }
		}

		/// <summary>
		/// Is Added
		/// </summary>
		[DbField("xIsAdded")]
		public bool IsAdded
		{
			get { return _IsAdded; }
			set { _IsAdded = value; }
		}

		/// <summary>
		/// Extend Value
		/// </summary>
		[DbField("AdditionalInfo")]
		public System.Collections.Specialized.NameValueCollection Attributes
		{
			get { return _Attributes; }
			set { _Attributes = value; }
		}

		/// <summary>
		/// Image Url
		/// </summary>
		public string ImageUrl
		{
			get{ return _ImageUrl; }
			set{ _ImageUrl = value; }
		}

		/// <summary>
		/// Child Image
		/// </summary>
		public string ChildImage
		{
			get{ return _ChildImage; }
			set{ _ChildImage = value; }
		}

		/// <summary>
		/// has child indicator.
		/// </summary>
		public bool HasChild
		{
			get { return _HasChild; }
			set { _HasChild = value; }
		}

		/// <summary>
		/// treeview's category.
		/// </summary>
		public string Category
		{
			get { return _Category; }
			set { _Category = value; }
		}

		/// <summary>
		/// Expand image.
		/// </summary>
		public string ImageExpanded
		{
			get{return _ImageExpanded; }
			set{ _ImageExpanded = value; }
		}

		/// <summary>
		/// Selected node.
		/// </summary>
		public bool Selected
		{
			get{ return _Selected; }
			set{ _Selected = value; }
		}

		#endregion
	}
}
