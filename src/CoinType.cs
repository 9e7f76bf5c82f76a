/// <summary>
/// Indexes of csObjectPool.torchCoinPool: coin sizes from smallest to largest, then the gem.
/// </summary>
public enum CoinType {
	S,
	M,
	L,
	XL,
	XXL,
	XXXL,
	GEM
}
