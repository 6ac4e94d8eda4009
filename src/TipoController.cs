// The game's control scheme a hint belongs to (HideOrNot).
public enum TipoController { Keyboard, NormalGamePad, OnlyMobile }
