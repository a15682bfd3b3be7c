/*
 * Turns a falling shot into a bomb. On a trigger touch by an object named "chao" it freezes in
 * place, swaps the tiro object for the bomba object and starts a 20 second countdown that destroys
 * this object.
 */
using UnityEngine;

public class bomba_aranha : MonoBehaviour
{
    public GameObject tiro;
    bool disparo;
    public bool ativa_cresce;
    public float crescer;
    float cont_destruicao;
    public GameObject bomba;

    void Start()
    {
        disparo=true;
    }

    void Update()
    {
        if(ativa_cresce)
        {
            cont_destruicao+=1*Time.deltaTime;
            if(cont_destruicao>20)
            {
                Destroy(gameObject);
            }
        }
    }

    public void OnTriggerEnter(Collider colisao)
    {
        GameObject objeto=colisao.gameObject;
        string nome=objeto.name;

        if(nome=="chao")
        {
            // With gravity off and the body kinematic, physics no longer moves the object, so it
            // stays where it landed.
            gameObject.GetComponent<Rigidbody>().useGravity=false;
            gameObject.GetComponent<Rigidbody>().isKinematic=true;

            tiro.SetActive(false);
            bomba.SetActive(true);
            ativa_cresce=true;
        }
    }
}
