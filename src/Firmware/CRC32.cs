namespace lanleRa.Firmware {
	/// <summary>
	/// CRC-32 (IEEE 802.3: reflected polynomial 0xEDB88320, initial value and final xor 0xFFFFFFFF)
	/// </summary>
	public static class CRC32 {
		static readonly uint[] Table = MakeTable();

		static uint[] MakeTable() {
			uint[] table= new uint[256];
			for(uint n= 0; n<256; n++) {
				uint c= n;
				for(int k= 0; k<8; k++) {
					c= (c & 1)!=0 ? 0xEDB88320 ^ (c>>1) : c>>1;
				}
				table[n]= c;
			}
			return table;
		}

		public static uint Calc(byte[] data, int offset, int length) {
			uint crc= 0xFFFFFFFF;
			for(int i= offset; i<offset+length; i++) {
				crc= Table[(crc ^ data[i]) & 0xFF] ^ (crc>>8);
			}
			return crc ^ 0xFFFFFFFF;
		}
	}
}
