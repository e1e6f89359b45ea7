/*
 * Returns true when the runtime platform is Unix, MacOSX or the raw platform value 128, and false
 * for any other platform.
 */
using DorvaRia;
using Ionic.Utils.Zip;
using System;
using System.Windows.Forms;

namespace QuadaBex
{
    public static class Funcoes
    {
       
        
        public static bool isMacOS()
        {
            PlatformID p = Environment.OSVersion.Platform;
            
            if ((p == PlatformID.Unix) || (p == PlatformID.MacOSX) || ((int)p == 128))
                return true;
            return false;
        }


      

    }

}
