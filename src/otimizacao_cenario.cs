/*
 * Each frame finds the object tagged Player, activates every room in salas whose pivot lies within
 * distancia_max (40 units by default) and deactivates the rest; distancia_sala ends up holding
 * only the last room's distance.
 */
using UnityEngine;

public class otimizacao_cenario : MonoBehaviour
{
    public GameObject[] salas;
    private GameObject jogador;
    public float distancia_sala;
    public float distancia_max = 40.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        jogador = GameObject.FindGameObjectWithTag("Player");

        for (int i = 0; i < (salas.Length); i++)
        {
            distancia_sala = Vector3.Distance(jogador.transform.position, salas[i].transform.position);

            if(distancia_sala <= distancia_max)
            {
                salas[i].SetActive(true);
            }
            else
            {
                salas[i].SetActive(false);
            }
        }

    }
}
