/*
 * Takes a screenshot on start and gives the matching file path.
 */
using UnityEngine;
using System.IO;

namespace VoxelBusters.NativePlugins.Demo
{
	public class Utility : MonoBehaviour 
	{

		#region Methods

		void Start()
		{
			Application.CaptureScreenshot ("Screenshot.png");
		}



		public static string GetScreenshotPath()
		{
			// Uses the same file name that Start passes to the capture call.
			return Path.Combine (Application.persistentDataPath, "Screenshot.png");
		}
		#endregion
	}
}
