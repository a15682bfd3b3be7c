/*
 * Breaks an object when a "espada" collider enters its trigger: it plays a sound, hides the
 * original's mesh and collider, shows the broken version and starts a debris timer and a random
 * draw. The draw picks 0 to 9 each frame until it gets 5, which shows nada, or 7, which shows a
 * spinning coracao. The debris is destroyed 1.5 seconds after the hit, and objeto_original 5
 * seconds after that.
 */
using UnityEngine;

public class objetos_destrutivos : MonoBehaviour
{
    public GameObject objeto_original, objeto_destruido;
    public bool ativa_destruição;
    public bool ativa_tempo;
    public float tempo;
    public GameObject coracao,nada;
    public float velocidade_rot;
    Vector3 rotacao;
    bool ativa_rand;

    public int random;
    GameObject spawn_objeto;
    int max_random=10;

    void Start()
    {
    
    }

    void Update()
    {
        if(ativa_tempo)
        {
            tempo+=1*Time.deltaTime;

           if(tempo>1.5f)
           {
                // Zeroing tempo lets the same field start the later 5 second count.
                Destroy(objeto_destruido);
                tempo=0;
                ativa_tempo=false;
           }
        }
        if(ativa_rand)
        {
            // Random.Range with ints excludes the upper bound, so values run 0 to 9; each frame
            // has a 2 in 10 chance to end the draw, about 5 frames on average.
            random=Random.Range(0,max_random);   //sorteio de números;

           if(random==5)
           {
                nada.SetActive(true);
                ativa_rand=false;
                ativa_destruição=true;
           }
           if(random==7)
            {
                coracao.SetActive(true);
                ativa_destruição=true;
                ativa_rand=false;
            }
        }
        // random keeps its last drawn value, so 7 here means the heart was picked and it turns 100
        // degrees per second.
        if(!ativa_rand&&random==7)
        {
            velocidade_rot=velocidade_rot+100*Time.deltaTime;
            rotacao= new Vector3(-90,180,velocidade_rot);
            coracao.transform.rotation=Quaternion.Euler(rotacao);
        }

        // Shares tempo with the debris timer, which resets it to 0 after 1.5 seconds, so this 5
        // second count waits for it and starts then.
        if(ativa_destruição&&!ativa_tempo)
        {
            tempo+=1*Time.deltaTime;
            if(tempo>5)
            {
                Destroy(objeto_original);
            }
        }
    }

      public void OnTriggerEnter(Collider colisao)
    {
        GameObject objeto=colisao.gameObject;
        string nome=objeto.name;

        if(nome=="espada")
        {
            gameObject.GetComponent<AudioSource>().Play();
            ativa_rand=true;
            objeto_original.GetComponent<MeshRenderer>().enabled=false;
            objeto_original.GetComponent<BoxCollider>().enabled=false;
            objeto_destruido.SetActive(true);
            ativa_tempo=true;
        }
    }

}
