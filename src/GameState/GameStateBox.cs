/*
 * Holds states registered by StatusID, and the current state. SetNowState must come before
 * Statuschange, which starts by calling OutStatus on the current state. Both hooks of a change get
 * the same argument array.
 */
using System.Collections.Generic;

namespace GameState
{
    /// <summary>
    /// 状态盒：按 StatusID 登记状态，切换时先 OutStatus 旧状态再 InStatus 新状态。
    /// </summary>
    public class GameStateBox
    {
        Dictionary<int, StatusInterface> m_StatusDic = new Dictionary<int, StatusInterface>();
        StatusInterface m_NowStatus;

        public void RegistState(StatusInterface status)
        {
            // A second state with the same ID replaces the first.
            m_StatusDic[status.StatusID()] = status;
        }

        public void SetNowState(int id)
        {
            // An id that was never registered throws KeyNotFoundException here and in
            // Statuschange.
            m_NowStatus = m_StatusDic[id];
            m_NowStatus.InStatus(null, null);
        }

        public void Statuschange(int id, object[] obj1 = null)
        {
            StatusInterface next = m_StatusDic[id];
            m_NowStatus.OutStatus(next, obj1);
            // The state is switched only after both hooks return, so during InStatus the old state
            // is still current.
            next.InStatus(m_NowStatus, obj1);
            m_NowStatus = next;
        }

        public void OnUpdate()
        {
            // Does nothing until a state has been set.
            m_NowStatus?.StatusAIUpdate();
        }
    }
}
