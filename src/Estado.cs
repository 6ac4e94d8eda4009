// The game's bird (Kebra) states.
public enum Estado
{
	none,
	volandoIzq,
	volandoDer,
	avisandoAbajo,
	avisandoArriba,
	ataqueAbajo,
	ataqueArriba,
	subiendo,
	bajando,
	grogui,
	lanzando
}
