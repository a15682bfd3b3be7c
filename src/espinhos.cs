/*
 * Moves a spike trap up and down between the trigger objects "ponto1" and "ponto2", frozen while
 * the player is paused or the camera is panning. After ponto1 it descends at 1 unit per second
 * with its sound playing; after ponto2 it stops the sound, waits one second and rises at 4 units
 * per second. A touch on the player takes one life and sets the player's desativa_dano flag, which
 * blocks further spike damage while set.
 */
using UnityEngine;

public class espinhos : MonoBehaviour
{
    public float velocidade;
    public float tempo_espinho;
    public bool ativa_tempo;
    public bool ativa_espinho;
    public GameObject ponto1,ponto2;

    void Start()
    {
        ativa_espinho=true;
    }

    void Update()
    {
       if(!GameObject.Find("player").GetComponent<player>().pause && !GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp)
        {
            if(ativa_espinho)
            {
                // Y drops by velocidade per second, so a positive value moves down and -4 moves up
                // 4 units per second.
                gameObject.transform.position=new Vector3(gameObject.transform.position.x,gameObject.transform.position.y-velocidade*Time.deltaTime,gameObject.transform.position.z);
            }
            if(!ativa_espinho)
            {
                tempo_espinho+=1*Time.deltaTime;
                if(tempo_espinho>=1)
                {
                    ativa_espinho=true;
                    tempo_espinho=0;
                }
            }
        }
    }

    public void OnTriggerEnter(Collider colisao)
    {
        GameObject objeto=colisao.gameObject;
        string nome=objeto.name;

        if(nome=="player"&&!GameObject.Find("player").GetComponent<player>().desativa_dano)
        {
            GameObject.Find("player").GetComponent<player>().vida_atual-=1;
            GameObject.Find("player").GetComponent<player>().desativa_dano=true;
        }
        if(nome=="ponto1")
        {
            velocidade=1;
            GetComponent<AudioSource>().Play();
        }
        if(nome=="ponto2")
        {
            velocidade=-4;
            GetComponent<AudioSource>().Stop();
            ativa_espinho=false;
        }
    }
}
