/*
 * Holds a daily login record: current day, login day, consume value and free time. All four start
 * at zero, SetDailyInfo replaces them together, and the properties only read them.
 */
namespace zoo
{
	public class DailyLogin
	{
		private int m_CurDay;
		private int m_LoginDay;
		private int m_Consume;
		private long m_FreeTime;

		public DailyLogin()
		{
			m_CurDay = 0;
			m_LoginDay = 0;
			m_Consume = 0;
			m_FreeTime = 0;
		}

		public int CurDay
		{
			get { return m_CurDay; }
		}

		public int LoginDay
		{
			get { return m_LoginDay; }
		}

		public int Consume
		{
			get { return m_Consume; }
		}

		public long FreeTime
		{
			get { return m_FreeTime; }
		}

		public void SetDailyInfo(int curday, int loginday, int consume, long freetime)
		{
			m_CurDay = curday;
			m_LoginDay = loginday;
			m_Consume = consume;
			m_FreeTime = freetime;
		}
	}
}
