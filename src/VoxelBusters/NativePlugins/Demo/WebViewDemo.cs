/*
 * Keeps inspector-editable web view inputs (a URL, HTML text, script and eval text, and URL
 * schemes), with no methods.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
	public class WebViewDemo : NPDisabledFeatureDemo
	{
		#region Fields
		
		[SerializeField]
		private string					m_url;
		
		[SerializeField]
		[Multiline(6)]
		private string					m_HTMLString;
		
		[SerializeField]
		private string					m_javaScript;
		
		[SerializeField]
		private string					m_evalString;
		
		/// <summary>
		/// Starts with three schemes, which the inspector can replace.
		/// </summary>
		[SerializeField]
		private string[]				m_schemeList		= new string[]{"unity", "mailto", "tel"};
		#endregion
	}
}
