/*
 * Shows tutorial hints one at a time over a blocking overlay. Game objects call the public event
 * methods, which turn game progress into localisation keys. SetTutorialText queues each key and
 * shows it immediately only when the overlay is hidden. DisableGuy, called when a hint is
 * dismissed, either shows the next queued key or hides the overlay once the queue is empty. The
 * bool fields remember player actions, so first-visit hints appear once and combined hints wait
 * until both conditions hold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Holds localisation keys, not display text; the key currently on screen has already been
    /// dequeued.
    /// </summary>
    Queue<string> messages = new Queue<string>();

    public GameObject blockImage;
    public Text text;
    bool gotHook;
    bool gotRope;
    bool gotHandle;
    bool gotHookRope;
    bool caseMoved;
    bool posterMoved;
    bool windowOpened;

    /// <summary>
    /// These flags guard one-time first-visit hints; once set, they are never cleared.
    /// </summary>
    bool pilowStart;
    bool postersStart;
    bool bookShelfStart;
    bool windowStart;
    bool caseFirst;

    /*********************CASE - POSTER********************/
    public void DisableGuy()
    {
        // An empty queue means the hint just read was the last one, so the overlay closes;
        // otherwise the next key replaces the text and the overlay stays up.
        if (messages.Count == 0)
        {
            blockImage.SetActive(false);
        }
        else
        {
            SetTutorialText();
        }
    }

    void Start()
    {
        // Both keys are queued at once: the first shows straight away and the second waits until
        // DisableGuy is called.
        SetTutorialText("tutorial_start");
        SetTutorialText("tutorial_start2");
    }

    public void PosterEnter()
    {
        if (!postersStart)
        {
            SetTutorialText("tutorial_poster_first");
            postersStart = true;
        }
        // Shown on every entry while the case has been moved and the poster has not, so this hint
        // can repeat.
        if (caseMoved && !posterMoved)
            SetTutorialText("tutorial_poster_case_moved");
    }

    public void CheckItem()
    {
        if (gotRope && gotHook)
        {
            SetTutorialText("tutorial_got_rope_and_hook");
        }
    }

    public void CombineItem()
    {
        // The flag is set first, so the hint fires here only if the window is already open;
        // otherwise WindowEnter or WindowOpened picks it up later. Clearing the flag afterwards
        // stops it showing twice.
        gotHookRope = true;
        if (windowOpened&&gotHookRope)
        {
            SetTutorialText("tutorial_got_hookrope_window_opened");
            gotHookRope = false;
        }
    }

    public void GotHook()
    {
        gotHook = true;
        // Hook and rope can arrive in either order; whichever comes second triggers the combined
        // hint.
        CheckItem();
    }

    public void GotRope()
    {
        gotRope = true;
        CheckItem();
    }

    public void GotKey()
    {
        SetTutorialText("tutorial_got_key");
    }


    public void PosterMoved()
    {
        SetTutorialText("tutorial_poster_moved");
        posterMoved = true;
    }

    /*****************PILOW*************************/

    public void PilowMoved()
    {
        SetTutorialText("tutorial_pilow_moved");
    }

    /*****************CASE**********************/

    public void CaseMoved()
    {
        SetTutorialText("tutorial_case_moved");
        caseMoved = true;
    }

    public void CaseOpened()
    {
        SetTutorialText("tutorial_case_opened");
    }

    public void PilowFirst()
    {
        if (!pilowStart)
        {
            SetTutorialText("tutorial_pillow_first");
            pilowStart = true;
        }
    }

    public void BookShelfFirst()
    {
        if (!bookShelfStart)
        {
            SetTutorialText("tutorial_bookshelf_first");
            bookShelfStart = true;
        }
    }

    public void WindowEnter()
    {
        if (!windowStart)
        {
            SetTutorialText("tutorial_window_first");
            windowStart = true;
        }
        // Shown on the first window entry after each GotHandle call, because the flag is cleared
        // after use.
        if(gotHandle)
        {
            SetTutorialText("tutorial_window_with_handle");
            gotHandle = false;
        }
        if(windowOpened && gotHookRope)
        {
            SetTutorialText("tutorial_got_hookrope_window_opened");
            gotHookRope = false;
        }
    }

    public void WindowHookRope()
    {
        SetTutorialText("tutorial_window_hookrope");
    }

    public void GotHandle()
    {
        gotHandle = true;
    }

    public void WindowFixed()
    {
        SetTutorialText("tutorial_window_fixed");
    }

    public void WindowOpened()
    {
        SetTutorialText("tutorial_window_opened");
        windowOpened = true;
        if (windowOpened && gotHookRope)
        {
            SetTutorialText("tutorial_got_hookrope_window_opened");
            gotHookRope = false;
        }
    }

    public void CaseFirst()
    {
        if (!caseFirst)
        {
            SetTutorialText("tutorial_case_first");
            caseFirst = true;
        }
    }


    /********SET**********************************/

    void SetTutorialText(string id)
    {
        messages.Enqueue(id);
        // Example: with the overlay hidden, key A is enqueued and dequeued at once; if key B
        // arrives while A is showing, B stays queued until DisableGuy.
        if (!blockImage.activeSelf)
        {
            blockImage.SetActive(true);
            text.text = Language.Instance.GetTextByKey(messages.Dequeue());
        }
    }

    void SetTutorialText()
    {
        // Reached only from DisableGuy after it has checked that the queue is not empty, since
        // Dequeue on an empty queue throws.
        text.text = Language.Instance.GetTextByKey(messages.Dequeue());
    }

    void Update()
    {

    }
}
