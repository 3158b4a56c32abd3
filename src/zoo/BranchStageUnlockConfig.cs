/*
 * Holds the branch stage unlock table loaded from the branchstageunlock config and offers lookups
 * by count, by position and by the pair of stage ids. Before Load, every call returns null or 0.
 */
using UnityEngine;
using deploy;
using ProtoBuf;

namespace zoo
{
	public class BranchStageUnlockConfig 
	{
		BRANCHSTAGEUNLOCK_ARRAY m_ConfigData;
		
		public BranchStageUnlockConfig()
		{
		}
		
		public bool Load()
		{
			m_ConfigData = LocalConfigs.LoadPbConfig<BRANCHSTAGEUNLOCK_ARRAY>("branchstageunlock");
			return true;
		}
		
		public BRANCHSTAGEUNLOCK GetDataByIndex(int index)
		{
			if (m_ConfigData == null)
			{
				return null;
			}
			
			
			// Callers must pass a non-negative index; only an index at or above Count is turned
			// into null.
			if(index >= m_ConfigData.items.Count)
			{
				return null;
			}
			
			return m_ConfigData.items[index];
		}
		
		public BRANCHSTAGEUNLOCK GetData(int stageid, int id)
		{
			if (m_ConfigData == null)
			{
				return null;
			}
			
			
			foreach (BRANCHSTAGEUNLOCK bigu in m_ConfigData.items)
			{
				if( bigu.BigStageId == stageid && bigu.StageId == id)
					return bigu;
			}
			
			return null;
		}

		public int GetCount()
		{
			if (m_ConfigData == null)
			{
				return 0;
			}
			
			
			return m_ConfigData.items.Count;
		}

	}
	
}
