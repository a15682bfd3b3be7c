/*
 * Each frame, while ativa_abrir is set, plays the "Abrir" animation and turns off porta_chave's
 * box collider.
 */
using UnityEngine;

public class grade_chave : MonoBehaviour
{
    public int chave_porta;
    public bool ativa_abrir;
     public GameObject porta_chave;
    public Animator animacao;

    void Start()
    {
        animacao=GetComponentInChildren<Animator>();
    }

    void Update()
    {
       abrir();
    }
    public void abrir()
    {
        if(ativa_abrir)
        {
            animacao.SetBool("Abrir", true);
            porta_chave.GetComponent<BoxCollider>().enabled=false;
        }
    }
}
