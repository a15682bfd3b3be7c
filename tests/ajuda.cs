using UnityEngine;
using Xunit;

// The scripts share one engine, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class ajuda
{
    /// <summary>The hero's scene with keyboard play.</summary>
    public static Cena teclado()
    {
        var cena = Cena.nova();
        cena.heroi.JoyStick = false;
        return cena;
    }

    /// <summary>Walks along x for that many frames, then stops.</summary>
    public static void andar(this Cena cena, int quadros)
    {
        Input.SetAxis("Horizontal", 1);
        cena.rodar(quadros);
        Input.SetAxis("Horizontal", 0);
        cena.rodar(1);
    }

    /// <summary>Presses a key for one frame and releases it, as a player would.</summary>
    public static void apertar(this Cena cena, KeyCode tecla)
    {
        Input.SetKey(tecla, true);
        cena.rodar(1);
        Input.SetKey(tecla, false);
        cena.rodar(1);
    }

    /// <summary>Places an item at the hero, presses E there and waits for the pickup to end.</summary>
    public static GameObject pegar(this Cena cena, string nome)
    {
        var item = Cena.criar(nome, "Untagged", cena.player.transform.position, typeof(BoxCollider));
        cena.rodar(1);
        cena.apertar(KeyCode.E);
        cena.rodar(60);
        return item;
    }

    /// <summary>Places a chest holding that item at the hero, opens it and takes the item.</summary>
    public static bau tirar_do_bau(this Cena cena, string conteudo)
    {
        var bau = Cena.novo_bau(cena.player.transform.position, conteudo);
        cena.rodar(1);
        cena.apertar(KeyCode.E);
        cena.rodar(70);
        cena.apertar(KeyCode.E);
        cena.rodar(70);
        return bau;
    }

    /// <summary>Takes the torch and lights it at a brazier placed at the hero.</summary>
    public static GameObject acender_tocha(this Cena cena)
    {
        cena.pegar("tocha_player");
        var braseiro = Cena.criar("braseiro", "tocha", cena.player.transform.position, typeof(BoxCollider));
        cena.rodar(1);
        cena.apertar(KeyCode.E);
        return braseiro;
    }
}
