/*
 * Plays a tank's destroy animation when a collider tagged "rocket" touches it, then retags the
 * tank "finish". The rest of the file declares serializable enums for touch-control states,
 * constraint axes, dialogs, patrol states, mouse rotation axes and radar screen placement.
 */
using System;
using UnityEngine;

[Serializable]
public class tankcollision : MonoBehaviour {
    private Animator animator;

    public virtual void Start() {
        // Looked up once here and reused by OnCollisionEnter. GetComponentInChildren also searches
        // this GameObject itself before its children.
        animator = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
    }

    public virtual void Update() {
    }

    public virtual void OnCollisionEnter(Collision collision) {
        // Every contact is tested, so several rocket contacts in one collision just repeat the
        // same Destroy flag and tag writes, which leaves the end state unchanged.
        foreach (ContactPoint item in collision.contacts) {
            if (item.otherCollider.tag.Equals("rocket")) {
                animator.SetBool("Destroy", true);
                gameObject.tag = "finish";
            }
        }
    }
}

[Serializable]
public enum ControlState {
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers
}

[Serializable]
public enum ConstraintAxis {
    X,
    Y,
    Z
}

[Serializable]
public enum Dialogs {
    Success,
    Crashed,
    TimeOver,
    Paused,
    warning
}

[Serializable]
enum PatrolBehaviorState {
    MovingToNextPatrolPoint,
    WaitingForNextMove
}

[Serializable]
enum PatrolBehaviorState1 {
    MovingToNextPatrolPoint,
    WaitingForNextMove
}

[Serializable]
enum PatrolBehaviorState2 {
    MovingToNextPatrolPoint,
    WaitingForNextMove
}

[Serializable]
public enum RotationAxes {
    MouseXAndY,
    MouseX,
    MouseY
}

[Serializable]
public enum radarLocationValues {
    topLeft,
    topCenter,
    topRight,
    middleLeft,
    middleCenter,
    middleRight,
    bottomLeft,
    bottomCenter,
    bottomRight,
    custom
}
