/*
 * Holds a request's start time and its Command id as plain public fields, with no behavior.
 */
using cspb;

namespace zoo {
    public class RequestInfo {
        public long m_StartTime;
        public Command m_CmdId;
    }
}
