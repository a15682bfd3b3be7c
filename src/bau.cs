/*
 * Opens a chest while abre_bau is set by showing its light and inner object and playing the open
 * animation; after one second of opening, the inner object's box collider is turned on. Setting
 * ativa_destruicao hides both again and resets the timer.
 */
using UnityEngine;

public class bau : MonoBehaviour
{
    public Animator animacao;
    public bool abre_bau;
    public GameObject objeto_dentro_bau;
    public GameObject luz;
    public bool ativa_destruicao;
    float tempo_ativa_destruicao;
    void Start()
    {
        animacao=GetComponentInChildren<Animator>();
    }

    void Update()
    {
        if(abre_bau)
        {
            luz.SetActive(true);
            objeto_dentro_bau.SetActive(true);
            animacao.SetBool("abrir", true);
            tempo_ativa_destruicao+=1*Time.deltaTime;
        }
        if(tempo_ativa_destruicao>=1)
        {
            objeto_dentro_bau.GetComponent<BoxCollider>().enabled=true;
        }

        // This runs after the opening branch, so if both flags are set the object and light end
        // each frame hidden.
        if(ativa_destruicao)
        {
            objeto_dentro_bau.SetActive(false);
            luz.SetActive(false);
            tempo_ativa_destruicao=0;
        }

    }
}
