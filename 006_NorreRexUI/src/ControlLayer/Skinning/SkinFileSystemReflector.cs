/*
 * Copies a skin held by a SkinManager to and from a folder tree in which each section is a
 * directory and each component is a file whose extension gives its kind: .png image, .clr color,
 * .txt text, .gen generic file. Export walks Skin.Sections recursively, creating each folder and
 * writing every component through the manager's stored values. Import walks directories depth
 * first, adding sections as it goes, persists each recognised file as a new component, and saves
 * the manager once at the end. Hidden directories and files are skipped on import.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace NorreRex.UI.ControlLayer.Skinning
{
	public static class SkinFileSystemReflector
	{
		/// <summary>
		/// Extensions are compared with the exact case shown, so an imported file named "Logo.PNG"
		/// matches none of them and is ignored.
		/// </summary>
		private const string PNG = ".png";
		private const string TXT = ".txt";
		private const string CLR = ".clr";
		private const string GEN = ".gen";
		
		/// <summary>
		/// Exports a current loaded Skin to folder
		/// </summary>
		/// <param name="_skinManager"></param>
		/// <param name="_path"></param>
		public static void ExportToFileSystem(SkinManager _skinManager, string _path)
		{
			ExportToFileSystem(_skinManager, _path, false);
		}
		
		/// <summary>
		/// With _combine true the sections go straight into _path; otherwise a subfolder named
		/// after the skin is created under _path and used as the root.
		/// </summary>
		public static void ExportToFileSystem(SkinManager _skinManager, string _path, bool _combine)
		{
			string skinPath = _combine ? _path : System.IO.Path.Combine(_path, _skinManager.Skin.Name);
			SaveSectionFolder(skinPath);
			
			foreach (SkinSection section in _skinManager.Skin.Sections)
			{
				string currentSectionPath = System.IO.Path.Combine(skinPath, section.Name);
				SaveSectionFolder(currentSectionPath);
				
				// Subsections and components are written only after the section folder exists,
				// because the save helpers open files directly inside it.
				SectionToFolder(section, currentSectionPath, _skinManager);
			}
		}
		
		/// <summary>
		/// Each visible top-level directory becomes a section of the skin, filled recursively; the
		/// manager is saved once after the whole tree has been read.
		/// </summary>
		public static void ImportFromFileSystem(SkinManager _skinManager, string _path)
		{
			int cnt = 0;
			foreach (string directory in System.IO.Directory.GetDirectories(_path))
			{
				string fullSectionPath = System.IO.Path.Combine(_path, directory);
				System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(fullSectionPath);

				if ((dInfo.Attributes & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden)
				{
					SkinSection section = new SkinSection();
					// A folder name keeps only the part before its last dot, so a folder
					// "Buttons.v2" yields a section named "Buttons".
					section.Name = System.IO.Path.GetFileNameWithoutExtension(directory);
					_skinManager.Skin.Sections.Add(section);
					// cnt counts only the sections added here, so Sections[cnt] is the section
					// just added when Sections started empty.
					ImportFromFolder(_skinManager.Skin.Sections[cnt], fullSectionPath, _skinManager);
					cnt++;
				}
			}
			_skinManager.Save();
		}
		
		
		/// <summary>
		/// Child folders are processed before this folder's files, so nested sections are added
		/// before this section's own components.
		/// </summary>
		private static void ImportFromFolder(SkinSection _section, string _path, SkinManager _skinManager)
		{
			//get all the sections
			int cnt = 0;
			foreach (string directory in System.IO.Directory.GetDirectories(_path))
			{
				string fullSectionPath = System.IO.Path.Combine(_path, directory);
				System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(fullSectionPath);

				if ((dInfo.Attributes & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden)
				{
					SkinSection section = new SkinSection();
					section.Name = System.IO.Path.GetFileNameWithoutExtension(directory);
					_section.Sections.Add(section);
					ImportFromFolder(_section.Sections[cnt], fullSectionPath, _skinManager);
					cnt++;
				}
			}
			
			// Files with any other extension, and hidden files, add no component.
			foreach (string file in System.IO.Directory.GetFiles(_path))
			{
				string fullFilePath = System.IO.Path.Combine(_path, file);

				string extension = System.IO.Path.GetExtension(fullFilePath);
				if (System.IO.File.Exists(fullFilePath))
				{
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(fullFilePath);
					if ((fileInfo.Attributes & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden)
					{
						if (extension == PNG)
						{
							MakeNewComponent(_section, fullFilePath, SkinComponentType.Image, _skinManager);
						}
						else if (extension == CLR)
						{
							MakeNewComponent(_section, fullFilePath, SkinComponentType.Color, _skinManager);
						}
						else if (extension == TXT)
						{
							MakeNewComponent(_section, fullFilePath, SkinComponentType.Text, _skinManager);
						}
						else if (extension == GEN)
						{
							MakeNewComponent(_section, fullFilePath, SkinComponentType.GenericFile, _skinManager);
						}
					}
				}
			}
		}


		/// <summary>
		/// Adds a loaded component from the file system to the skin
		/// </summary>
		/// <param name="_section">where to add</param>
		/// <param name="_fullPath">loaded component</param>
		/// <param name="_type">component type</param>
		/// <param name="_skinManager"></param>
		private static void MakeNewComponent(SkinSection _section, string _fullPath, SkinComponentType _type, SkinManager _skinManager)
		{
			// Reads the file according to its kind: raw bytes for images and generic files, a
			// parsed Color for .clr, the full text for .txt.
			object value = new object();

			if (_type == SkinComponentType.Image || _type == SkinComponentType.GenericFile)
			{
				value = System.IO.File.ReadAllBytes(_fullPath);
			}
			else if (_type == SkinComponentType.Color)
			{
				value = GetARGBFromTxtFile(_fullPath);
			}
			else if (_type == SkinComponentType.Text)
			{
				using (System.IO.StreamReader reader = new System.IO.StreamReader(_fullPath))
				{
					value = reader.ReadToEnd();
				}
			}

			SkinComponent component = new SkinComponent();
			component.Name = System.IO.Path.GetFileNameWithoutExtension(_fullPath);
			// Each import gets a fresh GUID as its store name, so importing the same file twice
			// creates two stored values rather than overwriting one.
			component.StoreValueName = Guid.NewGuid().ToString();
			component.Set = true;
			component.Kind = _type;
			// The value is persisted through the manager before the component joins the section.
			_skinManager.PersistComponentValue(component, value);
			_section.Components.Add(component);
		}


		/// <summary>
		/// Reads from a .clr file
		/// </summary>
		/// <param name="_fullPath"></param>
		/// <returns></returns>
		private static Color GetARGBFromTxtFile(string _fullPath)
		{
			// Color.Empty is returned when the content is not exactly nine characters with a '#',
			// or when any hex pair fails to parse, since the catch swallows the error.
			Color color = Color.Empty;
			try
			{
				using (System.IO.StreamReader reader = new System.IO.StreamReader(_fullPath))
				{
					string hexValue = reader.ReadToEnd();
					if (hexValue.Length == 9 && hexValue.Contains("#"))
					{
						// Expected layout is "#AARRGGBB": for "#80FF0000" the pairs give alpha
						// 128, red 255, green 0, blue 0.
						byte alpha = Convert.ToByte(Convert.ToInt32(hexValue.Substring(1, 2), 16));
						byte red = Convert.ToByte(Convert.ToInt32(hexValue.Substring(3, 2), 16));
						byte green = Convert.ToByte(Convert.ToInt32(hexValue.Substring(5, 2), 16));
						byte blue = Convert.ToByte(Convert.ToInt32(hexValue.Substring(7, 2), 16));
						color = Color.FromArgb(alpha, red, green, blue);
					}
				}
			}
			catch { }
			return color;
		}
		
		
		/// <summary>
		/// Mirrors ImportFromFolder: folders for subsections are created and filled first, then
		/// each component is written by its kind.
		/// </summary>
		private static void SectionToFolder(SkinSection _section, string _currentPath, SkinManager _skinManager)
		{
			
			foreach (SkinSection currSection in _section.Sections)
			{
				SaveSectionFolder(System.IO.Path.Combine(_currentPath, currSection.Name));
				SectionToFolder(currSection,
				                System.IO.Path.Combine(_currentPath, currSection.Name),
				                _skinManager);
			}

			foreach (SkinComponent comp in _section.Components)
			{
				if (comp.Kind == SkinComponentType.Image)
				{
					SaveImageComponent(comp, _currentPath, _skinManager);
				}
				else if (comp.Kind == SkinComponentType.Color)
				{
					SaveColorComponent(comp, _currentPath, _skinManager);
				}
				else if (comp.Kind == SkinComponentType.Text)
				{
					SaveTextComponent(comp, _currentPath, _skinManager);
				}
				else if (comp.Kind == SkinComponentType.GenericFile)
				{
					SaveGenericFileComponent(comp, _currentPath, _skinManager);
				}
			}

			
		}
		
		
		/// <summary>
		/// Saves a component in the skin to .txt file
		/// </summary>
		/// <param name="_component">component to be saved</param>
		/// <param name="_currentFolderPath">folder to save</param>
		private static void SaveTextComponent(SkinComponent _component, string _currentFolderPath, SkinManager _skinManager)
		{
			// The file name is the component name plus ".txt", appended to the folder path with a
			// backslash.
			string imageName = _component.Name;
			imageName = ("\\" + imageName + TXT);

			object valueObject = _skinManager.LoadComponentValue(_component);
			string filePath = _currentFolderPath + imageName;

			if (_component.Set && CheckFilePath(filePath))
			{
				using (System.IO.StreamWriter write = new System.IO.StreamWriter(filePath))
				{
					// Write(object) writes the text form of the loaded value; nothing is written
					// when the component is not Set or the path fails CheckFilePath.
					write.Write(valueObject);
				}
			}
		}
		
		
		/// <summary>
		/// Saves a component in the skin to .gen file
		/// </summary>
		/// <param name="_component">component to be saved</param>
		/// <param name="_currentFolderPath">folder to save</param>
		private static void SaveGenericFileComponent(SkinComponent _component, string _currentFolderPath, SkinManager _skinManager)
		{
			string imageName = _component.Name;
			imageName = ("\\" + imageName + GEN);
			
			object valueObject = _skinManager.LoadComponentValue(_component);
			string filePath = _currentFolderPath + imageName;

			if (_component.Set && CheckFilePath(filePath))
			{
				using (System.IO.StreamWriter write = new System.IO.StreamWriter(filePath))
				{
					// Same rules as the text case: the value's text form is written under the name
					// plus ".gen", only when Set and the path passes CheckFilePath.
					write.Write(valueObject);
				}
			}
		}
		
		
		/// <summary>
		/// Saves a component in the skin to .clr file
		/// </summary>
		/// <param name="_component">component to be saved</param>
		/// <param name="_currentFolderPath">folder to save</param>
		private static void SaveColorComponent(SkinComponent _component, string _currentFolderPath, SkinManager _skinManager)
		{
			string colorName = _component.Name;
			colorName = ("\\" + colorName + CLR);
			
			// Unlike the other savers, this one does not check Set, and the cast needs the stored
			// value to be a Color.
			Color color = (Color)_skinManager.LoadComponentValue(_component);
			// The mask widens the signed ARGB to an unsigned value so it always prints as eight
			// hex digits; opaque red gives "#FFFF0000", the nine-character form that
			// GetARGBFromTxtFile reads back.
			string hexValue = "#" + (color.ToArgb() & 0xffffffff).ToString("X8");
			string filePath = _currentFolderPath + colorName;
			
			if (CheckFilePath(filePath))
			{
				using (System.IO.StreamWriter file = new System.IO.StreamWriter(filePath))
				{
					file.Write(hexValue);
				}
			}
		}
		
		
		/// <summary>
		/// Loads from the skin a component and saves it to folder
		/// </summary>
		/// <param name="_component"></param>
		/// <param name="_currentFolderPath"></param>
		private static void SaveImageComponent(SkinComponent _component, string _currentFolderPath, SkinManager _skinManager)
		{
			string imageName = _component.Name;
			// A name already ending in ".png" is used as is, so the extension is not doubled.
			if (!imageName.EndsWith(PNG))
			{
				imageName = ("\\" + imageName + PNG);//.png
			}
			else
			{
				imageName = ("\\" + imageName);//.png
			}
			string filePath = _currentFolderPath + imageName;

			if (_component.Set && CheckFilePath(filePath))
			{
				using (System.IO.Stream imgStream = _skinManager.LoadComponentValueStream(_component))
				{
					byte[] imgByteArray = new byte[imgStream.Length];
					// The whole stored stream is read into a buffer of its length with one Read
					// call, then written out, replacing any existing file.
					imgStream.Read(imgByteArray, 0, (int)imgStream.Length);
					using (System.IO.FileStream file =
					       new System.IO.FileStream(filePath, System.IO.FileMode.Create)) //.png
					{
						file.Write(imgByteArray, 0, imgByteArray.Length);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Draws the image scaled into a new 24-bit RGB bitmap of the given size; the caller owns
		/// the returned bitmap.
		/// </summary>
		private static Bitmap Create24bpp(Image _image, Size _size)
		{
			Bitmap bmp = new Bitmap(_size.Width, _size.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			using (Graphics graph = Graphics.FromImage(bmp))
			{
				graph.DrawImage(_image, new Rectangle(0, 0, bmp.Width, bmp.Height));
			}
			return bmp;
		}
		
		
		/// <summary>
		/// Returns the first installed GDI+ encoder whose MIME type equals mimeType exactly, or
		/// null if none does.
		/// </summary>
		private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType)
		{
			System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
			for (int j = 0; j < encoders.Length; j++)
			{
				if (encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			return null;
		}
		
		
		/// <summary>
		/// Returns false if the resolved full path holds an invalid path character or the file name
		/// part holds an invalid file-name character.
		/// </summary>
		private static bool CheckFilePath(string fullPath)
		{
			foreach (char c in System.IO.Path.GetInvalidPathChars())
			{
				if (System.IO.Path.GetFullPath(fullPath).Contains(c))
					return false;
			}
			
			foreach (char c in System.IO.Path.GetInvalidFileNameChars())
			{
				if (System.IO.Path.GetFileName(fullPath).Contains(c))
					return false;
			}
			return true;
		}


		private static void SaveSectionFolder(string _path)
		{
			// Directory.CreateDirectory also creates missing parents and does nothing when the
			// folder already exists.
			System.IO.Directory.CreateDirectory(_path);
		}



	}
}
