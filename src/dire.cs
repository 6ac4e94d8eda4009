// The game's facing of BombaFake/PersonajeFake (read by nothing).
public enum dire { izq, der }
