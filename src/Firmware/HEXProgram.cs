/*
 * Collects memory blocks and packs them into one binary image with a checksum. Blocks that touch
 * an existing block are joined to it. CreateImage writes, little-endian: the signature, a CRC32
 * over everything after the first 8 bytes, an 8-byte address/length header before each block's
 * data, and a terminator with address 0xFFFFFFFF and length 0. AddBlock discards any built image,
 * so CreateImage must be called again afterwards.
 */
using System;
using System.Collections.Generic;

namespace lanleRa.Firmware {
	public class HEXProgram {
		public byte[] Image;
		public List<MemoryBlock> Blocks;
		uint Signature;

		public HEXProgram(uint sig) {
			Signature= sig;
			Blocks= new List<MemoryBlock>();
			Image= null;
		}

		public void AddBlock(uint address, byte[] newdata) {
			Image= null; //need to redo this afterwards!
			foreach(MemoryBlock b in Blocks) {
				// Only the first block that the data extends at either end is changed.
				if(b.Merge(address, newdata)) {
					return; //don't add, merged instead
				}
			}
			Blocks.Add(new MemoryBlock() {
				Address= address, Data= newdata
			});
		}

		public int TotalBytes {
			get {
				int totalBytes= 0;
				foreach(MemoryBlock m in Blocks) {
					totalBytes+= m.Data.Length;
				}
				return totalBytes;
			}
		}

		public class MemoryBlock {
			public UInt32 Address;
			public byte[] Data;

			public bool Merge(uint address, byte[] data) {
				int l1= Data.Length;
				int l2= data.Length;
				// New data starting right at this block's end is appended; data ending right at
				// its start is put in front of it, and Address moves down.
				if(Address+l1==address) {
					Array.Resize(ref Data, l1+l2);
					data.CopyTo(Data, l1);
					return true;
				}
				if(Address-l2==address) {
					byte[] newdata= new byte[l1+l2];
					data.CopyTo(newdata, 0);
					Data.CopyTo(newdata, l2);
					Data= newdata;
					Address-= (uint)l2;
					return true;
				}
				return false;
			}
		}

		private void SetUInt32(byte[] array, int position, UInt32 val) {
			array[position+0]= (byte)(val&0xFF);
			array[position+1]= (byte)((val>>8)&0xFF);
			array[position+2]= (byte) ((val>>16)&0xFF);
			array[position+3]= (byte) ((val>>24)&0xFF);
		}

		public void CreateImage() {
			// Blocks are written in ascending address order.
			Blocks.Sort(new Comparison<MemoryBlock>(delegate(MemoryBlock a, MemoryBlock b) {
				return a.Address.CompareTo(b.Address);
			}));

			// 8 header bytes, 8 per block, the data and an 8-byte terminator, e.g. blocks of 16
			// and 4 bytes give 52 bytes.
			Image= new byte[8+(Blocks.Count*8)+TotalBytes+8];

			SetUInt32(Image, 0, Signature);

			int pos= 8;
			foreach(MemoryBlock m in Blocks) {
				SetUInt32(Image, pos+0, m.Address);
				SetUInt32(Image, pos+4, (UInt32)m.Data.Length);
				m.Data.CopyTo(Image, pos+8);
				pos+= 8+m.Data.Length;
			}
			SetUInt32(Image, pos+0, 0xFFFFFFFF);
			SetUInt32(Image, pos+4, 0);
			pos+= 8;

			SetUInt32(Image, 4, CRC32.Calc(Image, 8, Image.Length-8));
		}
		/// <summary>
		/// Needs an image from CreateImage; the zero padding byte lies inside the CRC range, so the
		/// CRC is computed again.
		/// </summary>
		public void MakeImageEvenLength() {
			if(Image.Length%2==0)
				return;
			Array.Resize(ref Image, Image.Length+1);
			SetUInt32(Image, 4, CRC32.Calc(Image, 8, Image.Length-8));
		}
	}
}
