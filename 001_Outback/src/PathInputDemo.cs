using DG.Tweening;
using UnityEngine;

public class PathInputDemo : MonoBehaviour 
{
    public float progress;
    public float speedMultiplier = 10;     //speed up the input

    private SWS.splineMove move;
    private Animator animator;

    private void Start()
    {
        //get animator and splineMove component
        animator = GetComponent<Animator>();
        move = GetComponent<SWS.splineMove>();

        //start the move (will pause immediatly)
        move.StartMove();
        // Paused at once, so only the arrow keys move the tween through fullPosition.
        move.Pause();

        progress = 0f;
    }

    private void Update()
    {
        //speed up input
        float speed = speedMultiplier / 100f;
        float pathTime = move.tween.Duration(true);

        //move forward/backwards based on input
        if (Input.GetKey(KeyCode.RightArrow))
        {
            progress += Time.deltaTime * 10f * speed;
            // Clamped to the full duration including loops. Holding both arrows cancels out.
            progress = Mathf.Clamp(progress, 0f, pathTime);
            move.tween.fullPosition = progress;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            progress -= Time.deltaTime * 10f * speed;
            progress = Mathf.Clamp(progress, 0f, pathTime);
            move.tween.fullPosition = progress;
        }

        //reset speed variable if progress isnt changing
        if ((Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow)) && progress != 0f && progress != pathTime)
        {
            // Reached only while an arrow is held and progress lies strictly inside the path. At
            // either end Speed drops to 0.
            animator.SetFloat("Speed", move.speed);
        }
        else animator.SetFloat("Speed", 0f);
    }

    /// <summary>
    /// Runs after the path has set this frame's rotation, so the 180° flip is not overwritten.
    /// </summary>
    void LateUpdate()
    {
        //turn camera if walking backwards
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            Vector3 temp = transform.localEulerAngles;
            temp.y += 180f;
            transform.localEulerAngles = temp;
        }
    }
}
