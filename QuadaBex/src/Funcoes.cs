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
            int p = (int)Environment.OSVersion.Platform;
            
            if ((p == 4) || (p == 6) || (p == 128))
                return true;
            return false;
        }


      

    }

}
