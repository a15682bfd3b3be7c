using UnityEngine;
using Xunit;

// The scripts share one engine, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class ajuda
{
    /// <summary>Presses a key for one frame and releases it, as a player would.</summary>
    public static void apertar(this Cena cena, KeyCode tecla)
    {
        Input.SetKey(tecla, true);
        cena.rodar(1);
        Input.SetKey(tecla, false);
        cena.rodar(1);
    }
}
