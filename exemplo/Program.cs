using System;
using UnityEngine;

// The start: keyboard play with a hurt hero, a heart and a chest holding a potion ahead of it.
// Each line of standard input is one step, "[inputs] N": N frames of 1/60 s with those inputs held.
var cena = Cena.nova();
cena.heroi.JoyStick = false;
cena.heroi.vida_atual = 2;
Cena.criar("coracao", "Untagged", new Vector3(0, 0, 2), typeof(BoxCollider));
Cena.novo_bau(new Vector3(0, 0, 4.5f), "pocao");

string linha;
while ((linha = Console.ReadLine()) != null)
{
    var partes = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (partes.Length == 0) continue;
    foreach (var entrada in partes[..^1]) aplicar(entrada, true);
    bool rodando = cena.rodar(int.Parse(partes[^1]));
    foreach (var entrada in partes[..^1]) aplicar(entrada, false);
    var heroi = cena.heroi;
    Console.WriteLine($"quadro {Time.frameCount} posicao {cena.player.transform.position} vida {heroi.vida_atual} coracoes {Cena.coracoes_acesos()} " +
        $"chave {heroi.chave} pocoes {cena.hud.QTD_pocao} tocha {heroi.tempo_tocha:F2} pausa {heroi.pause} game_over {heroi.game_over.activeSelf}");
    if (!rodando) break;
}

// Holds (or, after the step, releases) one input; a button method is called once, at the step's start.
void aplicar(string entrada, bool segura)
{
    var nome_valor = entrada.Split('=');
    if (nome_valor.Length == 2) Input.SetAxis(nome_valor[0], segura ? float.Parse(nome_valor[1]) : 0);
    else if (entrada == "mouse0") Input.SetMouseButton(0, segura);
    else if (Enum.TryParse(entrada, out KeyCode tecla)) Input.SetKey(tecla, segura);
    else if (segura && typeof(hud_selecao).GetMethod(entrada) is var botao && botao != null) botao.Invoke(cena.hud, null);
    else if (segura) typeof(TelaJoystick).GetMethod(entrada).Invoke(cena.joystick, null);
}
