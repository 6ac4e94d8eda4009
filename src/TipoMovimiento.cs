// The game's kind of machine movement: Incremental, Animacion or Manual (Listener).
public enum TipoMovimiento { Incremental, Animacion, Manual }
