/*
 * Moves a blade trap along world Z and spins its lamina about X, frozen while the player is paused
 * or the camera is panning. Touching "ponto1" or "ponto2" reverses travel and spin direction and
 * resets the spin angle. Each player touch takes one life, with no flag limiting repeats.
 */
using UnityEngine;

public class laminas : MonoBehaviour
{
    public GameObject lamina;
    public float velocidade = 6f;
    public float velocidade_giro;
    public float sinal;
    public Vector3 giro;

    void Start()
    {

    }

    void Update()
    {
        if(!GameObject.Find("player").GetComponent<player>().pause && !GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp)
        {
            // Z drops by velocidade per second, so 6 moves toward -Z and -6 toward +Z.
            gameObject.transform.position=new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z-velocidade*Time.deltaTime);
            // The angle changes 360 degrees per second in the direction of sinal; with sinal 0 the
            // blade does not turn.
            velocidade_giro=velocidade_giro+sinal*(360*Time.deltaTime);
            giro=new Vector3(velocidade_giro,0,0);
            lamina.transform.rotation=Quaternion.Euler(giro);
        }
    }

    public void OnTriggerEnter(Collider colisao)
    {
        GameObject objeto=colisao.gameObject;
        string nome=objeto.name;

         if(nome=="player")
        {
            GameObject.Find("player").GetComponent<player>().vida_atual-=1;
        }
        if(nome=="ponto1")
        {
            Debug.Log("colidiu");
            velocidade=6;
            velocidade_giro=0;
            sinal=-1;
        }
        if(nome=="ponto2")
        {
            velocidade=-6;
            velocidade_giro=0;
            sinal=1;
        }
    }
}
