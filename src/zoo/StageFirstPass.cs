/*
 * Loads the first-pass table and finds the first row whose StageId equals the given id by a linear
 * scan, returning null before Load or when no row matches.
 */
using UnityEngine;
using deploy;
using ProtoBuf;

namespace zoo
{
	public class StageFirstPass 
	{

		FIRSTPASS_ARRAY m_StageFirstPassConfig;

		public StageFirstPass()
		{
		}

		public bool Load()
		{

            m_StageFirstPassConfig = LocalConfigs.LoadPbConfig<FIRSTPASS_ARRAY>("firstpass");
			return true;
		}

		public FIRSTPASS GetData(int id)
		{
			if (m_StageFirstPassConfig == null)
			{
				return null;
			}
						
			foreach (FIRSTPASS fp in m_StageFirstPassConfig.items)
			{
				if(fp.StageId == id)
				{
					return fp;
				}
			}
			
			return null;
		}


	}
	
}
