/*
 * Slides the background left or right by playing named Animator states on two layers, the main
 * image and a statue image, so both layers start moving in the same call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackgroundController : MonoBehaviour
{
    public GameObject BackgroundImage;
    public GameObject BackgroundStatueImage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void MoveLeft()
    {
        // GetComponent returns null if the object has no Animator, so Play would throw here.
        Animator animator = BackgroundImage.GetComponent<Animator>();
        animator.Play("move-left");
        Animator animatorStatue = BackgroundStatueImage.GetComponent<Animator>();
        animatorStatue.Play("move-left-statue");
    }

    public void MoveRight()
    {
        Animator animator = BackgroundImage.GetComponent<Animator>();
        animator.Play("move-right");
        Animator animatorStatue = BackgroundStatueImage.GetComponent<Animator>();
        animatorStatue.Play("move-right-statue");
    }
}
