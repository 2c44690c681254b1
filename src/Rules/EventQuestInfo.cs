/*
 * Carries one quest info report: a QuestInfoType, the integers max and n, and optional pos and mp
 * that default to an empty string and 0.
 */
using Framework;

namespace Rules
{
	public class EventQuestInfo
	{
		public QuestInfoType	type;
		public int				max;
		public int				n;
		public string			pos;
		public int				mp;
		
		public EventQuestInfo(QuestInfoType _type, int _max, int _n, string _pos = "", int _mp = 0)
		{
			type = _type;
			max = _max;
			n = _n;
			pos = _pos;
			mp = _mp;
		}
	}
}
