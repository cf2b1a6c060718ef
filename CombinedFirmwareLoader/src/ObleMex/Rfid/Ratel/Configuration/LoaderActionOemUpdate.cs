/*
 * Serializable loader action that carries the registers for an OEM update.
 */
using System;

namespace ObleMex.Rfid.Ratel.Configuration
{
    [Serializable]
    public class LoaderActionOemUpdate : LoaderAction
    {
        public Register[] Registers { get; set; }
    }
}
