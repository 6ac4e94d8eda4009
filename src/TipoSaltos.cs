// The game's kind of frog jump: from the ground or from a water lily (Frog).
public enum TipoSaltos { Suelo, Nenufar }
