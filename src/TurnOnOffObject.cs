/*
 * Toggles the animator bool named by animBool. With interactOnEnter, any collider entering the
 * trigger flips it; otherwise a left mouse press flips it while a collider is inside.
 */
using UnityEngine;

public class TurnOnOffObject : MonoBehaviour
{
    Animator animator;
    Collider2D collider;
    [SerializeField]
    private bool interactOnEnter;
    private bool animActive;
    private bool canInteract;
    public string animBool;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        collider = GetComponent<Collider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (interactOnEnter)
        {
            // animActive mirrors the bool, so each toggle inverts the last value this script
            // wrote.
            animActive = !animActive;
            animator.SetBool(animBool, animActive);
        }
        else
        {
            canInteract = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        canInteract = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && canInteract)
        {
            animActive = !animActive;
            animator.SetBool(animBool, animActive);
        }
    }
}
