/*
 * Burns away a group of twelve webs. A trigger touch by "Fogo_player" shows all twelve fire
 * objects and starts the burn; each frame tamanho grows 0.1 per second and is taken off every axis
 * of each web's scale. When the first web's X scale reaches 0, this GameObject is destroyed.
 */
using UnityEngine;

public class teia : MonoBehaviour
{
    public GameObject web, web1,web2,web3,web4,web5,web6,web7,web8,web9,web10,web11,fogo,fogo1,fogo2,fogo3,fogo4,fogo5,fogo6,fogo7,fogo8,fogo9,fogo10,fogo11;
    bool ativa_fogo;
    public float tamanho;

    void Start()
    {
    
    }

    void Update()
    {
        if(ativa_fogo)
        {
            // The shrink speeds up over time: at a steady 60 fps a web of scale 1 reaches 0 after
            // about 35 frames, just over half a second.
            tamanho+=0.1f*Time.deltaTime;
            web.transform.localScale=new Vector3(web.transform.localScale.x-tamanho,web.transform.localScale.y-tamanho,web.transform.localScale.z-tamanho);
            web1.transform.localScale=new Vector3(web1.transform.localScale.x-tamanho,web1.transform.localScale.y-tamanho,web1.transform.localScale.z-tamanho);
            web2.transform.localScale=new Vector3(web2.transform.localScale.x-tamanho,web2.transform.localScale.y-tamanho,web2.transform.localScale.z-tamanho);
            web3.transform.localScale=new Vector3(web3.transform.localScale.x-tamanho,web3.transform.localScale.y-tamanho,web3.transform.localScale.z-tamanho);
            web4.transform.localScale=new Vector3(web4.transform.localScale.x-tamanho,web4.transform.localScale.y-tamanho,web4.transform.localScale.z-tamanho);
            web5.transform.localScale=new Vector3(web5.transform.localScale.x-tamanho,web5.transform.localScale.y-tamanho,web5.transform.localScale.z-tamanho);
            web6.transform.localScale=new Vector3(web6.transform.localScale.x-tamanho,web6.transform.localScale.y-tamanho,web6.transform.localScale.z-tamanho);
            web7.transform.localScale=new Vector3(web7.transform.localScale.x-tamanho,web7.transform.localScale.y-tamanho,web7.transform.localScale.z-tamanho);
            web8.transform.localScale=new Vector3(web8.transform.localScale.x-tamanho,web8.transform.localScale.y-tamanho,web8.transform.localScale.z-tamanho);
            web9.transform.localScale=new Vector3(web9.transform.localScale.x-tamanho,web9.transform.localScale.y-tamanho,web9.transform.localScale.z-tamanho);
            web10.transform.localScale=new Vector3(web10.transform.localScale.x-tamanho,web10.transform.localScale.y-tamanho,web10.transform.localScale.z-tamanho);
            web11.transform.localScale=new Vector3(web11.transform.localScale.x-tamanho,web11.transform.localScale.y-tamanho,web11.transform.localScale.z-tamanho);
            // Only web is checked; the other eleven may still be above zero or already below it.
            if(web.transform.localScale.x<=0)
            {
                Destroy(gameObject);
            }

        }
    }
     public void OnTriggerEnter(Collider colisao)
        {
            GameObject objeto=colisao.gameObject;
            string nome=objeto.name;

            // The name must match exactly; any other collider is ignored.
            if(nome=="Fogo_player")
            {
                fogo.SetActive(true);
                fogo1.SetActive(true);
                fogo2.SetActive(true);
                fogo3.SetActive(true);
                fogo4.SetActive(true);
                fogo5.SetActive(true);
                fogo6.SetActive(true);
                fogo7.SetActive(true);
                fogo8.SetActive(true);
                fogo9.SetActive(true);
                fogo10.SetActive(true);
                fogo11.SetActive(true);
                ativa_fogo=true;
            }
        }
}
