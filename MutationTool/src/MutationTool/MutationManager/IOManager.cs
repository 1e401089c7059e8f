using System;
using System.IO;
using System.Windows.Forms;

using MutationTool.MutationManager;


namespace MutationTool.MutationManager
{
	/// <summary>
	/// The Input/Output Manager
	/// </summary>
	public class IOManager
	{
		# region Public Methods
		/// <summary>
		/// Returns the singleton instance of IOManager
		/// </summary>
		public static IOManager Instance
		{
			get
			{
				// Lazy creation without locking, so two threads reading at the same time could
				// each create an instance.
				if (instance == null)
					instance = new IOManager();
				return instance;
			}
		}
		# endregion

		# region Attributes
		# region Public
		# endregion

		# region Protected
		/// <summary>
		/// Constructor
		/// </summary>
		protected IOManager()
		{
		}
		# endregion

		# region Private
		/// <summary>
		/// Delete a specified directory.
		/// </summary>
		/// <param name="di">The directory to be deleted.</param>
		public void DeleteDirectory(DirectoryInfo di)
		{						
			// Clears read-only attributes first, because deleting read-only files fails.
			SetFilesAttributes(di);
			DirectoryInfo[] dis = di.GetDirectories();
			for (int i = 0; i < dis.Length; i++)
			{
				DeleteDirectory(dis[i]);
			}
			FileInfo[] files = di.GetFiles();
			for (int i = 0; i < files.Length; i++)
			{
				File.Delete(files[i].FullName);
			}
			// Deletes the directory itself once its contents have been removed.
			Directory.Delete(di.FullName, true);
		}

		/// <summary>
		/// Recursively set the read-only properties of all files in a directory to false.
		/// </summary>
		/// <param name="di">Directory whose files' read-only status to be set false.</param>
		public void SetFilesAttributes(DirectoryInfo di)
		{
            try
            {

                FileInfo[] fis = di.GetFiles();
                DirectoryInfo[] dis = di.GetDirectories();

                foreach (FileInfo fi in fis)
                {
                    fi.Attributes = FileAttributes.Normal;
                    fi.IsReadOnly = false;
                }
                string m = "";
                foreach (DirectoryInfo d1 in dis)
                {
                    m = d1.Name;
                    d1.Attributes = FileAttributes.Normal;
                    SetFilesAttributes(d1);
                }
                m = di.Name;
                di.Attributes = FileAttributes.Normal;
            }
            catch (Exception e)
            {
                Utilities.LogException(e);
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;

            }
		}
	
		# endregion

		/// <summary>
		/// The unique instance of this class
		/// </summary>
		private static IOManager instance = null;
		# endregion
	}
}
