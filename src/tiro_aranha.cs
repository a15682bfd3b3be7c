/*
 * A projectile that destroys itself once it is more than 10 units from the object named player, or
 * when it touches that object, which also removes one vida_atual without checking the player's
 * desativa_dano window.
 */
using UnityEngine;

public class tiro_aranha : MonoBehaviour
{
    public float distancia_boca_aranha;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        distancia_boca_aranha = Vector3.Distance(this.gameObject.transform.position, GameObject.Find("player").transform.position);

        if(distancia_boca_aranha > 10.0f)
        {
            Destroy(this.gameObject);
        }
    }

    public void OnTriggerEnter(Collider colisao)
    {
        string nome_colisao = colisao.gameObject.name;
        if(nome_colisao == "player")
        {
            GameObject.Find("player").GetComponent<player>().vida_atual = GameObject.Find("player").GetComponent<player>().vida_atual - 1;
            Destroy(this.gameObject);
            
        }
    }
}
