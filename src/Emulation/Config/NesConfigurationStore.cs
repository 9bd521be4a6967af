/*
 * Keeps an ordered list of configuration profiles whose names Add keeps unique, and stores them as
 * an ASCII header followed by one binary-serialized array of profiles. The isolated-storage Read
 * records the file name and scope, and Save() later reuses them, while Read(fileName) and
 * Save(fileName) work on ordinary files. The constructor points the image and ROM folders beside
 * the assembly and tries to create them, and LastRomFilePath falls back to the assembly folder
 * whenever its folder is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace Drarevan.Emulation.Config
{
	public class NesConfigurationStore : IList<NesConfigurationProfile>
	{
		/// <summary>
		/// Write puts this first and Read checks it; changing it makes files written before
		/// unreadable.
		/// </summary>
		internal const string ProfileHeader = "DRAREVAN.NINTENDER.ALMR?ZNS";
		/// <summary>
		/// A constant may refer to one declared after it, so this is "Config.ZNS".
		/// </summary>
		internal const string DefaultFileName = "Config" + "." + ProfileExtension;
		internal const string ProfileExtension = "ZNS";

		private List<NesConfigurationProfile> _Profiles = new List<NesConfigurationProfile>();
		private NesConfigurationProfile _DefaultProfile;
		private string _FileName;
		private IsolatedStorageScope _Scope;
		private MruList<string> _RecentList;
		private int _DefaultProfileIndex;
		private string[] _RomPaths;
		/// <summary>
		/// The constructor replaces the initial values of these three paths with folders beside the
		/// assembly.
		/// </summary>
		private string _LastRomFilepath =  @"E:\Dev\Nes Dev\Test Roms\";

		private string _NameTableImageOutputPath = @"E:\Dev\Nes Dev\Images\Name Table\";
		private string _PatternTableOutputPath = @"E:\Dev\Nes Dev\Images\Pattern Tables\";

		public NesConfigurationStore()
		{
			string dir = Path.GetDirectoryName(typeof(NesConfigurationManager).Assembly.Location) ;
			
			// Each path ends with a directory separator, so a file name can be appended directly.
			_NameTableImageOutputPath = Path.Combine(dir, "Name Table") + Path.DirectorySeparatorChar;
			_PatternTableOutputPath = Path.Combine(dir, "Pattern Tables") + Path.DirectorySeparatorChar;
			_LastRomFilepath = Path.Combine(dir, "Test Roms") + Path.DirectorySeparatorChar;

			// A folder that cannot be created is ignored, and the path is still kept.
			if (!Directory.Exists(_NameTableImageOutputPath))
			{
                try
                {
                    Directory.CreateDirectory(_NameTableImageOutputPath);	
                }
                catch
                {
                   
                }
				
			}

			if (!Directory.Exists(_PatternTableOutputPath))
			{
			   try
			   {
				Directory.CreateDirectory(_PatternTableOutputPath);
			   }
			   catch
			   {
			   }
			}

			if (!Directory.Exists(_LastRomFilepath))
			{
			    try
                {
                    Directory.CreateDirectory(_LastRomFilepath);
                }
			    catch 
			    {
			    }
			}
		}

		public string FileName
		{
			get
			{
				return _FileName;
			}
		}

		public IsolatedStorageScope StorageScope
		{
			get
			{
				return _Scope;
			}
		}

		public NesConfigurationProfile this[string profileName]
		{
			get
			{
                // Names are compared exactly and case-sensitively; with no match Find returns
                // null. Insert and Read skip the name check, so with duplicate names the first in
                // list order wins.
                return _Profiles.Find(delegate(NesConfigurationProfile profile) { return profile.Name == profileName; }); 
			}
		}


		#region IList<NesConfigurationProfile> Members

		public NesConfigurationProfile this[int index]
		{
			get
			{
				return _Profiles[index];
			}
			set
			{
				// Profiles cannot be replaced by index; use RemoveAt and then Insert.
				throw new NotSupportedException(); 
			}
		}

        public int Count
        {
            get { return _Profiles.Count; }
        }

        public bool IsReadOnly
        {
            get { return ((IList<NesConfigurationProfile>)_Profiles).IsReadOnly; }
        }
		#endregion


		public string NameTableImageOutputPath
		{
			get
			{
				return _NameTableImageOutputPath;
			}
			set
			{
				_NameTableImageOutputPath = value;
			}
		}

		public string PatternTableImageOutputPath
		{
			get
			{
				return _PatternTableOutputPath;
			}
			set
			{
				_PatternTableOutputPath = value;
			}
		}

		public string LastRomFilePath
		{
			get
			{
				// A stored folder that no longer exists is replaced by the assembly folder, and
				// the replacement is kept.
				if (_LastRomFilepath == null || !Directory.Exists(_LastRomFilepath))
					_LastRomFilepath = FallbackDirectory;
				return _LastRomFilepath;
			}
			set
			{
				// A null or missing folder is not stored; the assembly folder is kept instead.
				if (value == null || !Directory.Exists(value))
					_LastRomFilepath = FallbackDirectory;
				else
					_LastRomFilepath = value;
			}
		}


		private string FallbackDirectory
		{
			get
			{
				return Path.GetDirectoryName(typeof(NesConfigurationStore).Assembly.Location);
			}
		}

		/// <summary>
		/// Writes the store back to the isolated-storage file it was read from.
		/// </summary>
		public void Save()
		{ 
			// Uses _FileName, which only the isolated-storage Read sets, and FileMode.Create
			// replaces the file's old contents.
			using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForAssembly())
			using (Stream stream = new IsolatedStorageFileStream(_FileName, FileMode.Create, isoFile))
				Write(stream);
		}

        public void Save(string fileName)
        {
            using (Stream stream = File.Create(fileName))
                Write(stream);
        }

        /// <summary>
        /// The header, then the profiles.
        /// </summary>
        private void Write(Stream stream)
        {
            byte[] header = Encoding.ASCII.GetBytes(ProfileHeader);
            stream.Write(header, 0, header.Length);
            // The whole list goes out as a single array, which Read casts back to
            // NesConfigurationProfile[].
            new BinaryFormatter().Serialize(stream, _Profiles.ToArray());
        }

        internal void Read(string fileName)
		{ 
			// Adds to any profiles already held and leaves FileName and StorageScope unchanged.
			using (Stream stream = File.OpenRead(fileName))
				Read(stream);
		}

		/// <summary>
		/// Adds the profiles of a stream that Save wrote; an empty stream holds none, and a stream
		/// that does not start with the header is refused.
		/// </summary>
		private void Read(Stream stream)
		{ 
			// A file just created by NesConfigurationManager.LoadUserConfiguration is empty and
			// gives an empty store.
			if (stream.Length == 0)
				return;

			byte[] header = Encoding.ASCII.GetBytes(ProfileHeader);
			byte[] read = new byte[header.Length];
			// A stream shorter than the header, or one whose first bytes differ from it, throws
			// InvalidDataException before anything is deserialized.
			if (stream.Read(read, 0, read.Length) != read.Length || Encoding.ASCII.GetString(read) != ProfileHeader)
				throw new InvalidDataException("The stream does not start with the profile header !");

			// AddRange skips Add's name check, and reading into a store that already has profiles
			// appends to them.
			_Profiles.AddRange((NesConfigurationProfile[])new BinaryFormatter().Deserialize(stream));
		}

		/// <summary>
		/// Reads the store from a file of the user's isolated storage, which Save() writes back.
		/// </summary>
		internal void Read(IsolatedStorageFileStream stream, string fileName, IsolatedStorageScope scope)
		{
			_FileName = fileName;
			_Scope = scope;
			Read(stream);
		}


		#region IList<NesConfigurationProfile> Members

        public void Add(NesConfigurationProfile item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "The item cannot be null !"); 
            // Uses the same exact name match as the name indexer; a duplicate throws
            // ArgumentException and leaves the list unchanged.
            if (_Profiles.Find(delegate(NesConfigurationProfile profile) { return profile.Name == item.Name; }) != null)
                throw new ArgumentException("A profile with the same name already exists !", "item"); 
            _Profiles.Add(item); 
        }

		public int IndexOf(NesConfigurationProfile item)
		{
			return _Profiles.IndexOf(item); 
		}

		public void Insert(int index, NesConfigurationProfile item)
		{
			// Unlike Add, this accepts null and duplicate names.
			_Profiles.Insert(index, item); 
		}

		public void RemoveAt(int index)
		{
			_Profiles.RemoveAt(index); 
		}

		public void Clear()
		{
			_Profiles.Clear(); 
		}


		public bool Contains(NesConfigurationProfile item)
		{
			return _Profiles.Contains(item); 
		}

		/// <summary>
		/// Copies the profiles in order into the array from arrayIndex on.
		/// </summary>
		public void CopyTo(NesConfigurationProfile[] array, int arrayIndex)
		{
			_Profiles.CopyTo(array, arrayIndex); 
		}

		public bool Remove(NesConfigurationProfile item)
		{
			return _Profiles.Remove(item); 
		}

		#endregion

		#region IEnumerable<NesConfigurationProfile> Members

		public IEnumerator<NesConfigurationProfile> GetEnumerator()
		{
			return ((IList<NesConfigurationProfile>)_Profiles).GetEnumerator(); 
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _Profiles.GetEnumerator();
		}

		#endregion
		
	}

    public class DebugConfiguration
    {
        private bool _GameDebug;
        private string _DebugOutputRoot;


        public DebugConfiguration()
        { 
            
        }

        
    }
}
