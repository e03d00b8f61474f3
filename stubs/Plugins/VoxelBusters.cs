// Stand-in for the VoxelBusters native plug-ins: the share sheet opens nowhere and closes with CLOSED.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eShareOptions
	{
	}

	public enum eShareResult
	{
		CLOSED
	}

	public delegate void SharingCompletion(eShareResult _result);

	public class ShareSheet
	{
		public string Text { get; set; }
		public string URL { get; set; }
		public eShareOptions[] ExcludedShareOptions { get; set; }
	}

	public class AddressBookContact
	{
	}

	public class UI
	{
		/// <summary>
		/// The body is empty in this stub, where the plug-in anchors the iPad share popover at the
		/// last touch.
		/// </summary>
		public void SetPopoverPointAtLastTouchPosition()
		{
		}
	}

	public class Sharing
	{
		public void ShowView(ShareSheet sheet, SharingCompletion onCompletion)
		{
			if (onCompletion != null)
				onCompletion(eShareResult.CLOSED);
		}
	}

	public static class NPBinding
	{
		public static readonly UI UI = new UI();
		public static readonly Sharing Sharing = new Sharing();
	}
}

namespace VoxelBusters.NativePlugins.Demo
{
	public class NPDisabledFeatureDemo : MonoBehaviour
	{
	}
}

namespace VoxelBusters.Utility
{
	public class GUIScrollView
	{
	}
}
