/*
 * Holds fields for an address book demo: column width, 150-unit rows, contact data and pictures, a
 * scroll view, and a cap of 50 contacts drawn.
 */
#define PAGINATION
using UnityEngine;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo 
	{
		#region Fields
		
		private float						m_eachColumnWidth;
		private int							m_maxContactsToRender				= 50;// If this value is large then it will impact performance.	
		private float						m_eachRowHeight						= 150f;
		private AddressBookContact[]		m_contactsInfo;	
		private Texture[]					m_contactPictures;
		private GUIScrollView				m_contactsScrollView;

		#endregion
	}
}
