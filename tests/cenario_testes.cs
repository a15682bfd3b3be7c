/*
 * Checks that otimizacao_cenario turns on only the rooms in salas that are near the object tagged
 * Player, and updates this every frame as that object moves.
 */
using UnityEngine;
using Xunit;

public class cenario_testes
{
    [Fact]
    public void salas_perto_do_jogador_ficam_ligadas_e_seguem_o_jogador()
    {
        Engine.Reset();
        var jogador = Cena.criar("jogador", "Player", Vector3.zero);
        var cenario = Cena.criar("cenario", "Untagged", Vector3.zero, typeof(otimizacao_cenario)).GetComponent<otimizacao_cenario>();
        var perto = Cena.criar("sala1", "Untagged", new Vector3(30, 0, 0));
        var longe = Cena.criar("sala2", "Untagged", new Vector3(60, 0, 0));
        var mais_longe = Cena.criar("sala3", "Untagged", new Vector3(100, 0, 0));
        cenario.salas = new[] { perto, longe, mais_longe };

        Engine.Frame(1f / 60);
        Assert.Equal(new[] { true, false, false }, new[] { perto.activeSelf, longe.activeSelf, mais_longe.activeSelf });

        // At x=75 the rooms are 45, 15 and 25 away, so the asserts put the cut-off between 30 and
        // 45.
        jogador.transform.position = new Vector3(75, 0, 0);
        Engine.Frame(1f / 60);
        Assert.Equal(new[] { false, true, true }, new[] { perto.activeSelf, longe.activeSelf, mais_longe.activeSelf });
    }
}
