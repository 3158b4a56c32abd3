/*
 * Loads the big stage unlock table once through LocalConfigs and answers lookups by stage id or by
 * list position. Load must run first, because both getters return null until the table is set.
 */
using UnityEngine;
using deploy;
using ProtoBuf;

namespace zoo
{
	public class BigStageUnlockConfig 
	{
		
		BIGSTAGEUNLOCK_ARRAY m_BigStageUnlockConfig;
		
		public BigStageUnlockConfig()
		{
		}
		
		public bool Load()
		{
            m_BigStageUnlockConfig = LocalConfigs.LoadPbConfig<BIGSTAGEUNLOCK_ARRAY>("bigstageunlock");
			return true;
		}
		
		public BIGSTAGEUNLOCK GetData(int stageid)
		{
			if (m_BigStageUnlockConfig == null)
			{
				return null;
			}
			
			
			foreach (BIGSTAGEUNLOCK bigu in m_BigStageUnlockConfig.items)
			{
				if( bigu.StageId == stageid)
					return bigu;
			}

			return null;
		}
		public BIGSTAGEUNLOCK GetDataByIndex(int index)
		{
			if (m_BigStageUnlockConfig == null)
			{
				return null;
			}
			
			
			// Checks both bounds, so an index of -1 or Count returns null instead of throwing.
			if(index < m_BigStageUnlockConfig.items.Count && index >= 0)
			{
				return m_BigStageUnlockConfig.items[index];
			}
			
			return null;
		}
	}
	
	
}
