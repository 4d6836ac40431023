/*
 * Encodes a Texture2D as a baseline JPEG byte stream inside the constructor, and GetBytes returns
 * the result. The static constructor fills the zig-zag and DCT cosine tables once for all
 * instances. Each instance scales the quantisation tables by quality and builds four Huffman
 * lookup tables before Encode writes the headers and every 8x8 block. All output goes through
 * byteout, and WriteBits gathers the entropy-coded bits in bytenew and bytepos.
 */
using UnityEngine;

/// <summary>
/// Baseline JPEG encoder (ITU T.81, JFIF): YCbCr 4:4:4, the Annex K quantisation tables scaled by quality
/// as IJG does, the Annex K.3 Huffman tables. Encodes in the constructor.
/// </summary>
public class JPGEncoder {

	// Annex K.1/K.2 tables in natural (row-major) order.
	static readonly int[] LumQuant = {
		16, 11, 10, 16, 24, 40, 51, 61,  12, 12, 14, 19, 26, 58, 60, 55,
		14, 13, 16, 24, 40, 57, 69, 56,  14, 17, 22, 29, 51, 87, 80, 62,
		18, 22, 37, 56, 68, 109, 103, 77,  24, 35, 55, 64, 81, 104, 113, 92,
		49, 64, 78, 87, 103, 121, 120, 101,  72, 92, 95, 98, 112, 100, 103, 99 };
	static readonly int[] ChromQuant = {
		17, 18, 24, 47, 99, 99, 99, 99,  18, 21, 26, 66, 99, 99, 99, 99,
		24, 26, 56, 99, 99, 99, 99, 99,  47, 66, 99, 99, 99, 99, 99, 99,
		99, 99, 99, 99, 99, 99, 99, 99,  99, 99, 99, 99, 99, 99, 99, 99,
		99, 99, 99, 99, 99, 99, 99, 99,  99, 99, 99, 99, 99, 99, 99, 99 };

	// Annex K.3: code counts per length 1..16, then the symbols in code order.
	static readonly byte[] DcLumBits = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
	static readonly byte[] DcChromBits = { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 };
	static readonly byte[] DcVals = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
	static readonly byte[] AcLumBits = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
	static readonly byte[] AcLumVals = System.Convert.FromHexString(
		"01020300041105122131410613516107227114328191A1082342B1C11552D1F0" +
		"2433627282090A161718191A25262728292A3435363738393A434445464748494A" +
		"535455565758595A636465666768696A737475767778797A838485868788898A" +
		"92939495969798999AA2A3A4A5A6A7A8A9AAB2B3B4B5B6B7B8B9BAC2C3C4C5C6" +
		"C7C8C9CAD2D3D4D5D6D7D8D9DAE1E2E3E4E5E6E7E8E9EAF1F2F3F4F5F6F7F8F9FA");
	static readonly byte[] AcChromBits = { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 };
	static readonly byte[] AcChromVals = System.Convert.FromHexString(
		"000102031104052131061241510761711322328108144291A1B1C109233352F0" +
		"156272D10A162434E125F11718191A262728292A35363738393A434445464748" +
		"494A535455565758595A636465666768696A737475767778797A828384858687" +
		"88898A92939495969798999AA2A3A4A5A6A7A8A9AAB2B3B4B5B6B7B8B9BAC2C3" +
		"C4C5C6C7C8C9CAD2D3D4D5D6D7D8D9DAE2E3E4E5E6E7E8E9EAF2F3F4F5F6F7F8F9FA");

	static readonly int[] ZigZag = new int[64];		// zig-zag position -> natural index
	static readonly float[] DctCos = new float[64];	// [u*8+x] = C(u)/2 cos((2x+1)u pi/16)

	static JPGEncoder()
	{
		int k = 0;
		// Walks the 15 anti-diagonals where row + col = s. Odd s runs down-left from (0, s) and
		// even s runs up-right from (s, 0), so the order starts 0, 1, 8, 16, 9, 2. Cells past the
		// 8x8 edge are skipped, so k ends at 64.
		for (int s = 0; s < 15; s++)
			for (int i = 0; i <= s; i++) {
				int row = s % 2 == 0 ? s - i : i, col = s - row;
				if (row < 8 && col < 8) ZigZag[k++] = row * 8 + col;
			}
		for (int u = 0; u < 8; u++)
			for (int x = 0; x < 8; x++)
				DctCos[u * 8 + x] = (float)((u == 0 ? System.Math.Sqrt(0.5) : 1) / 2 * System.Math.Cos((2 * x + 1) * u * System.Math.PI / 16));
	}

	ByteArray byteout = new ByteArray();
	int bytenew = 0;
	int bytepos = 7;
	int[] lumQ = new int[64], chromQ = new int[64];
	BitString[] dcLum, dcChrom, acLum, acChrom;

	public JPGEncoder(Texture2D image, float quality)
	{
		// The cast truncates, so quality 74.9 becomes 74; the clamp keeps q above zero for the
		// division below.
		int q = System.Math.Clamp((int)quality, 1, 100);
		// q 50 gives scale 100 and leaves the tables unchanged. q 75 gives 50, so an entry of 16
		// becomes (16*50+50)/100 = 8. q 100 gives 0, and every entry clamps to 1. The upper clamp
		// of 255 fits the single byte that DQT writes for each entry.
		int scale = q < 50 ? 5000 / q : 200 - q * 2;
		for (int i = 0; i < 64; i++) {
			lumQ[i] = System.Math.Clamp((LumQuant[i] * scale + 50) / 100, 1, 255);
			chromQ[i] = System.Math.Clamp((ChromQuant[i] * scale + 50) / 100, 1, 255);
		}
		// DC luminance and chrominance share one symbol list and differ only in their counts per
		// length.
		dcLum = BuildCodes(DcLumBits, DcVals);
		dcChrom = BuildCodes(DcChromBits, DcVals);
		acLum = BuildCodes(AcLumBits, AcLumVals);
		acChrom = BuildCodes(AcChromBits, AcChromVals);
		Encode(image);
	}

	/// <summary>
	/// The bytes are complete once the constructor returns.
	/// </summary>
	public virtual byte[] GetBytes()
	{
		return byteout.GetAllBytes();
	}

	// Annex C: canonical codes from the counts per length.
	static BitString[] BuildCodes(byte[] bits, byte[] vals)
	{
		// The table is indexed by symbol, so its 256 slots cover every byte value; symbols missing
		// from vals stay null. For example, counts of 0 at length 1 and 2 at length 2 give codes
		// 00 and 01, and the shift makes the first length-3 code 100.
		BitString[] table = new BitString[256];
		int code = 0, k = 0;
		for (int len = 1; len <= 16; len++) {
			for (int i = 0; i < bits[len - 1]; i++)
				table[vals[k++]] = new BitString { len = len, val = code++ };
			code <<= 1;
		}
		return table;
	}

	void Encode(Texture2D image)
	{
		int w = image.width, h = image.height;
		Color[] pixels = image.GetPixels();

		WriteWord(0xFFD8);	// SOI
		WriteWord(0xFFE0); WriteWord(16);	// APP0 JFIF 1.1, no units, aspect 1:1, no thumbnail
		foreach (byte b in new byte[] { (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0 }) byteout.writeByte(b);
		// Length 132 is the 2 length bytes plus, for each of the two tables, one id byte and 64
		// entries.
		WriteWord(0xFFDB); WriteWord(2 + 65 * 2);	// DQT, tables in zig-zag order
		byteout.writeByte(0);
		// lumQ and chromQ stay in natural order for EncodeBlock; only the written copy follows
		// zig-zag order, as DQT expects.
		for (int i = 0; i < 64; i++) byteout.writeByte((byte)lumQ[ZigZag[i]]);
		byteout.writeByte(1);
		for (int i = 0; i < 64; i++) byteout.writeByte((byte)chromQ[ZigZag[i]]);
		WriteWord(0xFFC0); WriteWord(17); byteout.writeByte(8);	// SOF0: 8 bits, 3 components, no subsampling
		WriteWord(h); WriteWord(w); byteout.writeByte(3);
		// Components 1, 2 and 3 are Y, Cb and Cr, each sampled 1x1 (0x11). Y uses quantisation
		// table 0 and both chroma components use table 1.
		for (int c = 1; c <= 3; c++) { byteout.writeByte((byte)c); byteout.writeByte(0x11); byteout.writeByte((byte)(c == 1 ? 0 : 1)); }
		// The length counts four tables of one class byte and 16 counts, two DC symbol lists of 12
		// and two AC lists of 162, and it must match what the WriteTable calls emit.
		WriteWord(0xFFC4); WriteWord(2 + 4 * 17 + 12 * 2 + 162 * 2);	// DHT
		WriteTable(0x00, DcLumBits, DcVals); WriteTable(0x10, AcLumBits, AcLumVals);
		WriteTable(0x01, DcChromBits, DcVals); WriteTable(0x11, AcChromBits, AcChromVals);
		WriteWord(0xFFDA); WriteWord(12); byteout.writeByte(3);	// SOS
		// Selector 0x00 points Y at DC and AC table 0, and 0x11 points both chroma components at
		// tables 1.
		for (int c = 1; c <= 3; c++) { byteout.writeByte((byte)c); byteout.writeByte((byte)(c == 1 ? 0x00 : 0x11)); }
		// Spectral start 0, end 63 and no successive approximation, as a baseline scan requires.
		byteout.writeByte(0); byteout.writeByte(63); byteout.writeByte(0);

		float[] Y = new float[64], Cb = new float[64], Cr = new float[64];
		int dcY = 0, dcCb = 0, dcCr = 0;
		// Blocks step by 8 over the whole image. A width of 10 gives blocks at 0 and 8, and the
		// second block clamps columns 10 to 15 to column 9.
		for (int by = 0; by < h; by += 8) {
			for (int bx = 0; bx < w; bx += 8) {
				for (int i = 0; i < 64; i++) {
					// JPEG rows go top-down, texture rows bottom-up; blocks past the edge repeat the edge pixels.
					int x = System.Math.Min(bx + i % 8, w - 1), row = System.Math.Min(by + i / 8, h - 1);
					// Unity's GetPixels lists rows bottom-up, so JPEG row 0 reads pixel row h - 1.
					Color p = pixels[(h - 1 - row) * w + x];
					float r = p.r * 255, g = p.g * 255, b = p.b * 255;
					// Only Y is shifted by 128, because the Cb and Cr formulas leave out the +128
					// offset and are already centred on zero.
					Y[i] = 0.299f * r + 0.587f * g + 0.114f * b - 128;
					Cb[i] = -0.168736f * r - 0.331264f * g + 0.5f * b;
					Cr[i] = 0.5f * r - 0.418688f * g - 0.081312f * b;
				}
				// Each component keeps its own DC predictor, which starts at 0 and carries across
				// every block in scan order, since no restart markers are written.
				dcY = EncodeBlock(Y, lumQ, dcY, dcLum, acLum);
				dcCb = EncodeBlock(Cb, chromQ, dcCb, dcChrom, acChrom);
				dcCr = EncodeBlock(Cr, chromQ, dcCr, dcChrom, acChrom);
			}
		}
		// Completes a partly filled byte: with bytepos 4, five 1-bits (value 31) fill it and
		// WriteBits writes it out.
		if (bytepos < 7) WriteBits(new BitString { len = bytepos + 1, val = (1 << (bytepos + 1)) - 1 });	// pad with 1-bits
		WriteWord(0xFFD9);	// EOI
	}

	void WriteTable(int classId, byte[] bits, byte[] vals)
	{
		byteout.writeByte((byte)classId);
		foreach (byte b in bits) byteout.writeByte(b);
		foreach (byte b in vals) byteout.writeByte(b);
	}

	// Forward DCT of a level-shifted block, quantised, then the DC difference and the AC run/size codes.
	int EncodeBlock(float[] data, int[] quant, int prevDC, BitString[] dc, BitString[] ac)
	{
		float[] tmp = new float[64];
		int[] coef = new int[64];
		// The first pass transforms each row and the second each column of that result, leaving
		// coefficients in natural order that ZigZag later maps by scan position.
		for (int y = 0; y < 8; y++)
			for (int u = 0; u < 8; u++) {
				float s = 0;
				for (int x = 0; x < 8; x++) s += DctCos[u * 8 + x] * data[y * 8 + x];
				tmp[y * 8 + u] = s;
			}
		for (int v = 0; v < 8; v++)
			for (int u = 0; u < 8; u++) {
				float s = 0;
				for (int y = 0; y < 8; y++) s += DctCos[v * 8 + y] * tmp[y * 8 + u];
				coef[v * 8 + u] = (int)System.Math.Round(s / quant[v * 8 + u]);
			}

		// A zero difference has size 0, so only the DC code for category 0 is written and
		// Magnitude adds no bits.
		BitString m = Magnitude(coef[0] - prevDC);
		WriteBits(dc[m.len]);
		WriteBits(m);
		int run = 0;
		for (int k = 1; k < 64; k++) {
			int c = coef[ZigZag[k]];
			if (c == 0) { run++; continue; }
			// Each full 16 zeros before a nonzero value costs one ZRL: a run of 20 writes one ZRL,
			// then the code (4 << 4) | size.
			for (; run > 15; run -= 16) WriteBits(ac[0xF0]);	// ZRL
			m = Magnitude(c);
			WriteBits(ac[(run << 4) | m.len]);
			WriteBits(m);
			run = 0;
		}
		// Trailing zeros end with a single EOB; when the last coefficient is nonzero, run is 0 and
		// no EOB is written.
		if (run > 0) WriteBits(ac[0x00]);	// EOB
		return coef[0];
	}

	// Size category and the value's bits (negative values as value + 2^size - 1).
	static BitString Magnitude(int value)
	{
		// For example, -3 has size 2 and is written as 0 (bits 00), 5 has size 3 and bits 101, and
		// 0 has size 0 and no bits.
		int abs = System.Math.Abs(value), len = 0;
		while ((abs >> len) != 0) len++;
		return new BitString { len = len, val = value < 0 ? value + (1 << len) - 1 : value };
	}

	void WriteBits(BitString bs)
	{
		for (int i = bs.len - 1; i >= 0; i--) {
			// Bits fill bytenew from bit 7 downward; once bytepos drops below 0 the byte is
			// complete.
			if ((bs.val & (1 << i)) != 0) bytenew |= 1 << bytepos;
			if (--bytepos >= 0) continue;
			byteout.writeByte((byte)bytenew);
			// A 0x00 after each 0xFF in the coded data keeps a decoder from reading it as a
			// marker; header bytes go straight to byteout and skip this.
			if (bytenew == 0xFF) byteout.writeByte(0);	// byte stuffing
			bytenew = 0;
			bytepos = 7;
		}
	}

	void WriteWord(int value)
	{
		byteout.writeByte((byte)(value >> 8));
		byteout.writeByte((byte)value);
	}
}
