/*
 * Holds a serializable list of tween parameter entries, builds DOTween tweens from them, and can
 * clone the whole list onto a different target component.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class DOTweenAnimationParameterList
{
    [UnityEngine.SerializeField] private List<DOTweenAnimationParameter> parameterList;

    public DOTweenAnimationParameterList()
    {
        parameterList = new List<DOTweenAnimationParameter>();
    }

    public List<Tweener> DOTween()
    {
        if (parameterList == null || parameterList.Count < 1)
        {
            // An empty or null list gives null rather than an empty list, so callers must check
            // for null.
            return null;
        }
        var tweens = new List<Tweener>();
        for (int i = 0; i < parameterList.Count; i++)
        {
            Tweener t = parameterList[i].CreateTween();
            // Entries whose CreateTween returns null are skipped, so the result can be shorter
            // than the parameter list.
            if (t != null)
            {
                tweens.Add(t);
            }
        }
        return tweens;
    }

    public DOTweenAnimationParameterList Copy(Component newTarget=null)
    {
        DOTweenAnimationParameterList copyList = new DOTweenAnimationParameterList();
        for (int i = 0; i < parameterList.Count; i++)
        {
            DOTweenAnimationParameter parameter = new DOTweenAnimationParameter(parameterList[i]);
            // The target is always overwritten, so calling Copy with no argument leaves every
            // copied entry with a null target.
            parameter.target = newTarget;
            copyList.parameterList.Add(parameter);
        }

        return copyList;
    }

}
