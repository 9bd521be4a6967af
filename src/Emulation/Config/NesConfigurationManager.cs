using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security;
using Drarevan.Emulation.Render.Audio.DxSound;
using Drarevan.Emulation.Render.Video.Direct3d;
using Drarevan.Emulation.Util;
using Drarevan.Emulation.Render; 
using Drarevan.Emulation.Render.Input.DxInput;

namespace Drarevan.Emulation.Config
{
    /// <summary>
    /// Global access to the default profile and to configuration stores.
    /// </summary>
    public static class NesConfigurationManager
    {
        static readonly RuntimeTypeHandle _DefaultGraphicsType = typeof(Dx3dRenderCapabilities).TypeHandle;
		static readonly RuntimeTypeHandle _DefaultAudioType = typeof(DxSoundCapabilities).TypeHandle;
		static readonly RuntimeTypeHandle _DefaultInputType = typeof(DxInputCapabilities).TypeHandle;

        static GenericWeakReference<NesConfigurationStore> _ConfigurationStore;
        static NesConfigurationProfile _GlobalDefaultProfile;

        /// <summary>
        /// Lazily built once with the default machine settings and render; not synchronised, so two
        /// threads at once could each build a profile.
        /// </summary>
        public static NesConfigurationProfile Default
        {
            get
            {
                if (_GlobalDefaultProfile == null)
                    _GlobalDefaultProfile = new NesConfigurationProfile("Default", NesMachineSettings.Default, RenderManager.DefaultRender);
                return _GlobalDefaultProfile; 
            }
        }

        /// <summary>
        /// Builds a new store on every read, which also creates the output folders again if they
        /// are missing.
        /// </summary>
        public static NesConfigurationStore Profiles
        {
            get
            {
                return new NesConfigurationStore();
            }
        }


		/// <summary>
		/// Opens the configuration file in the user's isolated storage of this assembly (a store for
		/// the application exists only for deployed applications), or creates it when it is missing,
		/// and returns the store read from it: an empty store for a new file.
		/// </summary>
		public static NesConfigurationStore LoadUserConfiguration() 
		{
            IsolatedStorageFile isoFile;
			NesConfigurationStore config;
			IsolatedStorageFileStream stream;
			isoFile = IsolatedStorageFile.GetUserStoreForAssembly();
				
			try { 
				stream = new IsolatedStorageFileStream(NesConfigurationStore.DefaultFileName, FileMode.Open, isoFile);
			} catch (System.IO.FileNotFoundException) {
				stream = new IsolatedStorageFileStream(NesConfigurationStore.DefaultFileName, FileMode.CreateNew, isoFile);
			} catch (Exception ext) {
				throw ext; 
			}

			config = new NesConfigurationStore();
			using (stream)
				config.Read(stream, NesConfigurationStore.DefaultFileName, isoFile.Scope);
            return config; 
		}

        /// <summary>
        /// A new store holding the default profile.
        /// </summary>
        public static NesConfigurationStore CreateNewConfiguration()
        { 
            NesConfigurationStore config = new NesConfigurationStore();
            config.Add(Default);
            return config; 
        }


        private static void Init()
        { 
            
        }

        internal static void SaveProfile(NesConfigurationProfile configProfile, bool saveGlobal)
        { 
            
        }
    }
}
