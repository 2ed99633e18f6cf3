using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Collections.Generic;

using BRIRONIX.DocumentFactory;

namespace BRIRONIX.Img.Util
{
	/// <summary>
	/// Summary description for ImgSelection.
	/// </summary>
	public class ImgSelection : IDisposable
	{
        /// <summary>
        /// Wraps one possibly multi-page image. It keeps its page count and can save subsets of
        /// pages or join several TIFFs.
        /// </summary>
        private string _ImageFileName = string.Empty;  
		private int _PageCount;
		private Image _Image;

        public string ImageFileName
        {
            get {
                return _ImageFileName;
            }
            set {
                _ImageFileName = value;
            }
        }

        public int PageCount
        {
            get {
                return _PageCount;
            }
            set {
                _PageCount = value;
            }
        }


        /// <summary>
		/// Empty Constructor
		/// </summary>
		public ImgSelection()
		{
		}

		/// <summary>
		/// ImgSelection With File Name
		/// </summary>
		/// <param name="filePath">File Path</param>
		public ImgSelection(string filePath)
		{
            _ImageFileName = filePath;
			// Image.FromFile keeps the file locked until this object is disposed.
			_Image = Image.FromFile(filePath);
			_PageCount = ImgConvert.GetFrameCount(_Image);
		}

		/// <summary>
		/// ImgSelection With a Stream
		/// </summary>
		/// <param name="stream">Stream</param>
		public ImgSelection(Stream stream)
		{
			// The stream must stay open while this object uses the image.
			_Image = Image.FromStream(stream);
			_PageCount = ImgConvert.GetFrameCount(_Image);
		}

		/// <summary>
		/// ImgSelection From Image Pointer
		/// </summary>
		/// <param name="pointer">IntPtr Of Image</param>
		public ImgSelection(IntPtr pointer)
		{
			_Image = Image.FromHbitmap(pointer);
			_PageCount = ImgConvert.GetFrameCount(_Image);
		}

		/// <summary>
		/// Removes Frames From an Image
		/// </summary>
		/// <param name="pageList">List Of Frames To Remove</param>
		/// <param name="compression">Compression Type For TIFF Image</param>
		/// <returns>Image Of Stream Type with Req Frames</returns>
		public Stream RemovePage(List<int> pageList, EncoderValue compression)
		{
			// Pages listed in pageList (zero-based) are left out, and all other pages are written
			// to a new multi-page TIFF. Duplicate or out-of-range entries have no effect.
			Stream stream = new MemoryStream();

			try
			{
                // The GDI+ multi-frame order (Save with MultiFrame for the first page, SaveAdd
                // with FrameDimensionPage for each later page, then Flush) is TiffFrameWriter's.
				FrameDimension frameDimension = new FrameDimension(_Image.FrameDimensionsList[0]);
				
				using (TiffFrameWriter writer = new TiffFrameWriter(stream, compression))
				for (int i = 0; i < _PageCount; i++) 
				{
					bool keep = true;

					foreach (int page in pageList)
					{
						if (page == i)
						{
							keep = false;
							break;
						}
					}

					if (!keep) continue;

					// A page that fails to select or clone is skipped silently, and later pages
					// still follow.
					try
					{
						//Create a new instance of the Bitmap Class
						_Image.SelectActiveFrame(frameDimension, i);
						writer.AddFrame(_Image);
					}
					catch (Exception)
					{}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			// The stream is returned positioned after the written data.
			return stream;
		}

		/// <summary>
		/// Removes Frames From an Image
		/// </summary>
		/// <param name="pageList">List Of Frames To Remove</param>
		/// <param name="compression">Compression Type For TIFF Image</param>
		/// <param name="outputFileName">File To Save</param>
		public void RemovePage(List<int> pageList, EncoderValue compression, string outputFileName)
		{
			try
			{
				FrameDimension frameDimension = new FrameDimension(_Image.FrameDimensionsList[0]);
				
				using (TiffFrameWriter writer = new TiffFrameWriter(outputFileName, compression))
				for (int i = 0; i < _PageCount; i++) 
				{
					bool keep = true;

					foreach (int page in pageList)
					{
						if (page == i)
						{
							keep = false;
							break;
						}
					}

					if (!keep) continue;

					try
					{
						//Create a new instance of the Bitmap Class
						_Image.SelectActiveFrame(frameDimension, i);
						writer.AddFrame(_Image);
					}
					catch (Exception)
					{}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Joins Single Page Tiff Images
		/// </summary>
		/// <param name="frameList">Files To Join</param>
		/// <param name="compression">Compression Type For TIFF Image</param>
		/// <returns>Joined Stream</returns>
		public Stream JoinTiffFrames(List<Stream> frameList, EncoderValue compression)
		{
			// Appends every frame of every input stream in list order. The first frame of the
			// first stream opens the file.
			Stream stream = new MemoryStream();

			try
			{
				using (TiffFrameWriter writer = new TiffFrameWriter(stream, compression))
				foreach (Stream sTemp in frameList)
				{
					Bitmap tempImg = (Bitmap)Image.FromStream(sTemp);

					FrameDimension frameDimension = new FrameDimension(tempImg.FrameDimensionsList[0]);
					int tempPages = ImgConvert.GetFrameCount(tempImg);

					for (int x = 0; x < tempPages; x++)
					{
						tempImg.SelectActiveFrame(frameDimension, x);
						writer.AddFrame(tempImg);
					}
					tempImg.Dispose();
				}

			}
			catch (Exception e)
			{
				throw e;
			}
			return stream;
		}

		/// <summary>
		/// Returns the first GDI+ encoder with the given MIME type, and throws if there is none.
		/// </summary>
		private ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (int i=0; i < encoders.Length; i++) 
			{
				if (encoders[i].MimeType == mimeType) 
				{
					return encoders[i];
				}
			}

			throw new Exception(mimeType + " mime type not found in ImageCodecInfo");
		}

		#region IDisposable Implementation
		/// <summary>
		/// Release Object
		/// </summary>
		public void Dispose() 
		{
			GC.SuppressFinalize(this);

			if (_Image != null)
			{
				_Image.Dispose();
			}
		}
		#endregion
	}
}
