using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    private void Start()
    {
        // Must run before the tweens below. false turns off recycling, true turns on safe mode,
        // and only errors are logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Move cubeA (relative) by (-2,2,0) by doing a loop yoyo tween
        cubeA.DOMove(new Vector3(-2, 2, 0), 1f)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);

        // How the above would have been created via code
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
               .SetLoops(-1, LoopType.Yoyo)
               .SetRelative();
    }
}
