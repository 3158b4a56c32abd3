/*
 * Loads the daily login table and returns the first row whose Days equals the given number, or
 * null if no row matches or nothing is loaded.
 */
using UnityEngine;
using deploy;
using ProtoBuf;

namespace zoo
{
	public class DailyLoginConfig 
	{
		
		DAILYLOGIN_ARRAY m_ConfigData;

		public DailyLoginConfig()
		{
		}
		
		public bool Load()
		{
			m_ConfigData = LocalConfigs.LoadPbConfig<DAILYLOGIN_ARRAY>("dailylogin");
			return true;
		}
		
		public DAILYLOGIN GetData(int id)
		{
			if (m_ConfigData == null)
			{
				return null;
			}			
			foreach (DAILYLOGIN log in m_ConfigData.items)
			{
				if(log.Days == id)
				{
					return log;
				}
			}			
			return null;
		}
	}
}
