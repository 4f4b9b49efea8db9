/*
 * Loads particle object "14a", attaches it under this object with its transform reset, adds
 * particle scaling and turns on its Animator, all once when Start runs.
 */
using UnityEngine;

public class AnimTest : MonoBehaviour
{
    private void Start()
    {
        this.test();
    }

    private void test()
    {
        UnityEngine.GameObject Obj = GData.dataLoadManager.LoadParticleObject("14a");
        if (Obj != null)
        {
            Obj.transform.parent = base.transform;
            Obj.transform.localPosition = Vector3.zero;
            Obj.transform.eulerAngles = Vector3.zero;
            Obj.transform.localScale = Vector3.one;
            // The scaler is added only after the object is parented and given unit local scale.
            ParticleScaler.AddParticleScaler(Obj);
            Animator animator = Obj.GetComponent<Animator>();
            if (animator != null)
            {
                animator.enabled = true;
            }
        }
        if (Obj != null)
        {
            Obj.gameObject.SetActive(true);
        }
    }
}
