/*
 * Loads the pet dialog table and scans it in order for the first row whose PetId matches,
 * returning null when Load has not run or no row matches.
 */
using UnityEngine;
using deploy;
using ProtoBuf;

namespace zoo
{
	public class PetDialogConfig 
	{
		
		PETDIALOG_ARRAY m_ConfigData;

		public PetDialogConfig()
		{
		}
		
		public bool Load()
		{
			m_ConfigData = LocalConfigs.LoadPbConfig<PETDIALOG_ARRAY>("petdialog");
			return true;
		}
		
		public PETDIALOG GetDataByPetId(int petid)
		{
			if (m_ConfigData == null)
			{
				return null;
			}			
			foreach (PETDIALOG pd in m_ConfigData.items)
			{
				if(pd.PetId == petid)
				{
					return pd;
				}
			}			
			return null;
		}
	}
}
