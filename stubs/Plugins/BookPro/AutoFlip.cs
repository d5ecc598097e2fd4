// Stand-in for the Book Page Curl Pro plug-in's AutoFlip: turns a BookPro's page forward or back, the flip taking PageFlipTime seconds of the frame loop.
using System.Collections;
using UnityEngine;

/// <summary>
/// FlipRightPage shows the next paper, FlipLeftPage the previous one (not below 0); a flip asked while one is under
/// way is ignored. The book is ControledBook, or when unset the BookPro on this object, its parents, or its
/// siblings (the book beside it in the same panel).
/// </summary>
public class AutoFlip : MonoBehaviour
{
    public float PageFlipTime = 1f;
    public FlipMode Mode;

    private BookPro m_Book;
    private bool m_Flipping;

    /// <summary>Not a serialized field, so no blank placeholder book stands in for the real one.</summary>
    public BookPro ControledBook
    {
        get
        {
            if (m_Book == null)
            {
                m_Book = GetComponent<BookPro>() ?? GetComponentInParent<BookPro>(true);
                if (m_Book == null && transform.parent != null)
                {
                    m_Book = transform.parent.GetComponentInChildren<BookPro>(true);
                }
            }
            return m_Book;
        }
        set => m_Book = value;
    }

    public void FlipRightPage() => Flip(+1);

    public void FlipLeftPage() => Flip(-1);

    private void Flip(int step)
    {
        var book = ControledBook;
        if (m_Flipping || book == null || (step < 0 && book.currentPaper <= 0))
        {
            return;
        }
        m_Flipping = true;
        StartCoroutine(Flipping(book, step));
    }

    private IEnumerator Flipping(BookPro book, int step)
    {
        if (PageFlipTime > 0f)
        {
            yield return new WaitForSeconds(PageFlipTime);
        }
        m_Flipping = false;
        if (book != null)
        {
            book.CurrentPaper = book.currentPaper + step;
            book.OnFlip.Invoke();
        }
    }
}
