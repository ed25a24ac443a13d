using UnityEngine;

public class ZakoAttack : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Zako")
        {
            Zako z = other.gameObject.GetComponent<Zako>();
            if(z.m_State == Zako.ZakoState.Walk)
            {
                z.Attack();
            }
        }
    }

}
