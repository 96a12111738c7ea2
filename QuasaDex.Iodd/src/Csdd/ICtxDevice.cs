/*
 * Root of a loaded device description, with settable header, body, external texts and an untyped
 * document info.
 */
using System;

namespace QuasaDex.Iodd.Csdd
{
    public interface ICtxDevice
    {
        Object DocumentInfo { get; set; }
        IProfileHeaderT ProfileHeader { get; set; }
        IProfileBodyT ProfileBody { get; set; }

        IExternalTextCollectionT ExternalTextCollection { get; set; }

    }
}
