/*
 * Makes a Zako that enters this trigger while in the Walk state start attacking.
 */
using UnityEngine;

public class ZakoAttack : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Zako")
        {
            Zako zako = other.gameObject.GetComponent<Zako>();
            if(zako.m_State == Zako.ZakoState.Walk)
            {
                zako.Attack();
            }
        }
    }

}
