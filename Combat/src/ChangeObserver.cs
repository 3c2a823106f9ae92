/*
 * Click handler that moves the observer camera to the previous or next boat of the player's team.
 * It lists teammate boats that are alive, belong to the local player, or are currently observed,
 * in the order Players enumerates. It then finds the one whose ObserverCameraController is
 * current. That controller is disabled and the one delta places away, wrapping around the list, is
 * enabled.
 */
using Ocean.Proto;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeObserver: MonoBehaviour, IPointerClickHandler {
    public enum Direction {
        Previous,
        Next
    }
    public Direction m_direction;

    public void OnPointerClick(PointerEventData eventData) {
        var delta = m_direction == Direction.Previous ? -1 : 1;
        // The observed and local boats are kept even when dead, so the current boat is always
        // found in the list.
        var allLiving = SingletonBehaviour<InstanceController>.Instance.Players.Where(p => p.Value.Team == SingletonBehaviour<InstanceController>.Instance.PlayerTeam && (p.Value.ID == InstanceController.PlayerID || 
            p.Value.ActiveBoat.GetComponent<ObserverCameraController>() == ObserverCameraController.Current || !p.Value.ActiveBoat.Dead)).Select(p => p.Value.ActiveBoat).ToList();
        for (int i = 0; i < allLiving.Count; ++i) {
            if(allLiving[i].GetComponent<ObserverCameraController>() == ObserverCameraController.Current) {
                // The step wraps around the list as computed by Maths.WrapIndex.
                int newIdx = Maths.WrapIndex(i + delta, allLiving.Count);
                var newBoat = allLiving[newIdx];
                ObserverCameraController.Current.enabled = false;
                newBoat.GetComponent<ObserverCameraController>().enabled = true;
                // If no listed boat is being observed, nothing changes.
                break;
            }
        }
    }
}
