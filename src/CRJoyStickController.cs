/*
 * Moves and turns the local player from the input axes (Horizontal and Vertical move, Turn turns),
 * falling to the ground (height 0) under gravity, and sets actionState. A sprint potion (UICRSceneDirector.OnRun) doubles the speed
 * for sprintDuration seconds. Change view (UICRSceneDirector.OnChangeView) watches the next live player.
 */
using UnityEngine;

public class CRJoyStickController : MonoBehaviour
{
    public playerActionState actionState = playerActionState.idle;

    public float moveSpeed = 4f;
    public float turnSpeed = 90f;
    public float sprintDuration = 10f;

    private float sprintTimeLeft = 0f;
    private float fallSpeed = 0f;

    private void OnEnable()
    {
        UICRSceneDirector.OnRun += OnRun;
        UICRSceneDirector.OnChangeView += OnChangeView;
    }

    private void OnDisable()
    {
        UICRSceneDirector.OnRun -= OnRun;
        UICRSceneDirector.OnChangeView -= OnChangeView;
    }

    private void OnRun()
    {
        sprintTimeLeft = sprintDuration;
    }

    private void OnChangeView()
    {
        CRPlayer.mInstance.ChangeObserverIndexAndCamera(CRPlayer.mInstance.m_CameraIndex + 1);
    }

    private void Update()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        transform.Rotate(0, Input.GetAxis("Turn") * turnSpeed * Time.deltaTime, 0, Space.Self);

        sprintTimeLeft -= Time.deltaTime;
        float speed = sprintTimeLeft > 0f ? moveSpeed * 2f : moveSpeed;
        Vector3 move = transform.TransformDirection(new Vector3(h, 0, v)) * speed;

        CharacterController controller = GetComponent<CharacterController>();
        if (controller != null)
        {
            fallSpeed = transform.position.y > 0f ? fallSpeed + Physics.gravity.y * Time.deltaTime : 0f;
            Vector3 step = move * Time.deltaTime;
            step.y = Mathf.Max(fallSpeed * Time.deltaTime, -transform.position.y);
            controller.Move(step);
        }

        bool isMoving = h != 0f || v != 0f;
        bool isAttacking = CRInput.mInstance != null && CRInput.mInstance.m_bFire;
        if (isMoving)
        {
            actionState = isAttacking ? playerActionState.walkattack : playerActionState.walk;
        }
        else
        {
            actionState = isAttacking ? playerActionState.idleattack : playerActionState.idle;
        }
    }
}
