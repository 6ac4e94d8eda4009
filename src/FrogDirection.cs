// The game's frog facing (Frog).
public enum FrogDirection { Left, Right }
