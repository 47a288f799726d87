/*
 * Base for true/false controllers, with an overridable Start and Correct/Wrong that only defer to
 * Controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrueFalseController : Controller
{

    public virtual void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void Correct()
    {
        base.Correct();
    }

    public override void Wrong()
    {
        base.Wrong();
    }

}
