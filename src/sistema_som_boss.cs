/*
 * Switches this object's AudioSource between the fase and boss clips following the boss_aranha
 * entrar flag. ativa_som records which clip was started, so each change calls Play once instead of
 * every frame.
 */
using UnityEngine;

public class sistema_som_boss : MonoBehaviour
{
    public GameObject aranha_boss;
    public AudioSource gerenciar_som;
    public AudioClip fase, boss;
    public bool ativa_som;

    void Start()
    {
        gerenciar_som=GetComponent<AudioSource>();
    }

    void Update()
    {
        if(!aranha_boss.GetComponent<boss_aranha>().entrar&&!ativa_som)
        {
            gerenciar_som.clip=fase;
            gerenciar_som.Play();
            ativa_som=true;
        }
        if(aranha_boss.GetComponent<boss_aranha>().entrar&&ativa_som)
        {
            gerenciar_som.clip=boss;
            gerenciar_som.Play();
            ativa_som=false;
        }
    }
}
