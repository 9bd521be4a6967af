/*
 * Holds at most one cartridge and the mapper made for it, always setting and clearing the two
 * fields together. LoadCart builds the mapper from the cart's file info and must come before Init,
 * which hands the cart to the mapper; RemoveCart empties the slot. The memory properties wrap the
 * mapper's program and character banks in new MemoryItem objects on each read, for the memory map
 * to use.
 */
using System;
using System.IO;
using System.IO.Compression;
using Drarevan.Emulation.Mappers;
using Drarevan.Emulation.Memory;

namespace Drarevan.Emulation.Cartridge
{
    public class CartridgeSlot
    {
        private Mapper _Mapper;
        private Cart _Cart;

        public CartridgeSlot()
        {
            
        }
       
        public void Init()
        {
            // Checks the cart rather than the mapper; LoadCart sets both, so either one marks a
            // loaded slot.
            if (this.IsEmpty)
                throw new CartNotInsertedException();
            this._Mapper.Init(this._Cart); 
        }

        public void LoadCart(CartridgeFileInfo fileInfo)
        {
            LoadCart(DumpManager.LoadCart(fileInfo.FullPath) );
        }

        public void LoadCart(Cart cart)
        {
            if (cart == null)
                throw new ArgumentNullException("cart", "The cart cannot be null !");
                
            // The mapper is made before either field changes, so if CreateMapper throws, the slot
            // keeps the previous cart and mapper.
            Mapper mapper = MapperFactory.CreateMapper(cart.FileInfo); 
            this._Mapper = mapper;
            this._Cart = cart; 
        }

        public void RemoveCart()
        {
            this._Cart = null;
            this._Mapper = null; 
        }

        public Cart CurrentCart
        {
            get
            {
                if (this._Cart == null)
                    throw new CartNotInsertedException();

                return this._Cart; 
            }
        }

        public CartridgeFileInfo CartridgeFileInfo
        {
            get
            {
                if (this._Cart == null)
                    throw new CartNotInsertedException();
                return this._Cart.FileInfo;
            }
        }
       
        public Mapper CurrentMapper
        {
            get
            {
                if (this._Mapper == null)
                    throw new CartNotInsertedException();
                return this._Mapper; 
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this._Cart == null; 
            }
        }

        public MemoryItem[] ProgramMemory
        {
            get
            {
                // Needs a loaded cart: these bank properties read _Mapper directly, without the
                // check that CurrentMapper makes.
                return new MemoryItem[] { this.ProgramMemoryBankOne, this.ProgramMemoryBankTwo };
            }
        }

        public MemoryItem ProgramMemoryBankOne
        {
            get
            {
                return new MemoryItem(this._Mapper.PrgRomBankOne, new MemoryBlock(0x8000, 0x4000 ));
            }
        }

        public MemoryItem ProgramMemoryBankTwo
        {
            get
            {
                // Bank two's first number, 0xC000, is bank one's 0x8000 plus 0x4000 (16384), so
                // the two blocks sit back to back.
                return new MemoryItem(this._Mapper.PrgRomBankTwo, new MemoryBlock(0xc000, 0x4000));
            }
        }

        public MemoryItem[] VideoMemory
        {
            get
            {
                return new MemoryItem[] { this.VideoMemoryBankOne, this.VideoMemoryBankTwo };
            }
        }

        public MemoryItem VideoMemoryBankOne
        {
            get
            {
                return new MemoryItem(this._Mapper.ChrRomOne, new MemoryBlock(0x0, 0x1000));
            }
        }

        public MemoryItem VideoMemoryBankTwo
        {
            get
            {
                return new MemoryItem(this._Mapper.ChrRomTwo, new MemoryBlock(0x1000, 0x1000, 0x1000));
            }
        }
        
    }
}
