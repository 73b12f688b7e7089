/*
 * Instance wrappers around the static Events raisers, so Inspector callbacks such as button clicks
 * can trigger them.
 */
using UnityEngine;

public class EventsTrigger : MonoBehaviour {
    public void StartGameEvent() 
    {
        Events.StartGame();
    }

    public void EndGameEvent() 
    {
        Events.EndGame();
    }

    public void LeaveGameEvent()
    {
        Events.LeaveGame();
    }
}
