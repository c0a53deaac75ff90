/*
 * Moves a train across the active play area for a fixed time. SendTrain places it outside the
 * player bounds on one side, sets its direction and enables damage on the leading collider; Update
 * then moves it for trainStop seconds and disables damage on both sides.
 */
using UnityEngine;
using UnityEngine.UI;

public class Train : MonoBehaviour
{
    private const string effectAnimation = "Play";

    public TrainCollision leftSide;
    public TrainCollision rightSide;

    Vector3 dir;

    bool isMoving;
    Animator animator;
    float timer;
    float speed = 15f;
    float offset = 10f;
    float trainStop = 2f;
    bool isActive = true;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive && isMoving)
        {
            timer += Time.deltaTime;

            if (timer < trainStop)
            {
                // The target is always one dir step ahead of the current position, so it moves
                // with the train instead of being a fixed point.
                AIHelper.MoveTowards(transform, (Vector2)(transform.position + dir), Time.deltaTime, speed);
            }
            else
            {
                isMoving = false;
                leftSide.canDamage = false;
                rightSide.canDamage = false;
                // The reset gives the next SendTrain a full trainStop seconds.
                timer = 0f;
            }           

        }
    }

    public void SendTrain(int side, float Speed)
    {
        speed = Speed;

        // Side 0 starts at max.x + 10 and heads left with the left collider leading; any other
        // value mirrors this.
        if (side == 0)
        {
            dir = new Vector3(-4, 0, 0);
            Vector3 temp = transform.position;
            temp.x = MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.x + offset;
            transform.position = temp;
            leftSide.canDamage = true;
        }
        else
        {
            dir = new Vector3(4, 0, 0);
            Vector3 temp = transform.position;
            temp.x = MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.x - offset;
            transform.position = temp;
            rightSide.canDamage = true;
        }

        animator.SetTrigger(effectAnimation);

        isMoving = true;
    }
}
