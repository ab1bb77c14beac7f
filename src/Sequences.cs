using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

	void Start()
	{
		// Create a Sequence
	    Sequence s = DOTween.Sequence();

		// Add a Tweener at the beginning (ex: Sequence.DOMoveY())
	    s.Append(target.DOMoveY(2, 1));

		// Insert a simultaneous Tweener (ex: Sequence.DORotate())
	    s.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        
		// Add additional Tweeners at the end
	    s.Append(target.DOScaleY(0.2f, 1));
        
		// Insert a relative X move spanning the whole sequence at the start
		s.Insert(0, target.DOMoveX(4, s.Duration())
				 .SetRelative());
        // The sequence lasts 2 s (move and rotate together, then scale), and the X move spans all
        // of it. Four yoyo loops play forward, back, forward, back.
        s.SetLoops(4, LoopType.Yoyo);
    }
    
}
