/*
 * Collects four channel bytes and creates an IreneColor from them. Each preset method sets all
 * four channels with alpha 255, and the With methods then change single channels. Fields start at
 * 0, so a builder used with no calls yields A=0, R=0, G=0, B=0. Build makes a new IreneColor on
 * every call, so later changes to the builder do not affect colors already built.
 */
namespace ZaldeRex.Model {
    public sealed class IreneColorBuilder
    {
        private byte _a;
        private byte _r;
        private byte _g;
        private byte _b;

        /// <summary>
        /// Sets every channel, replacing any values chosen earlier.
        /// </summary>
        public IreneColorBuilder UseGreen() {
            _a = 255; _r = 0;        _g = 255;       _b = 0;
            return this;
        }

        public IreneColorBuilder UseLime()
        {
            _a = 255; _r = 67;       _g = 160;       _b = 71;
            return this;
        }

        public IreneColorBuilder UseBlue()
        {
            _a = 255; _r = 48;       _g = 63;        _b = 159;
            return this;
        }

        public IreneColorBuilder UseOrange()
        {
            _a = 255; _r = 230;      _g = 99;        _b = 0;
            return this;
        }

        public IreneColorBuilder UsePurple()
        {
            _a = 255; _r = 142;      _g = 36;        _b = 170;
            return this;
        }

        public IreneColorBuilder UseYellow()
        {
            _a = 255; _r = 233;      _g = 191;       _b = 0;
            return this;
        }

        public IreneColorBuilder UseCyan()
        {
            _a = 255; _r = 0;        _g = 191;          _b = 188;
            return this;
        }

        public IreneColorBuilder UseMagenta()
        {
            _a = 255; _r = 181;       _g = 0;           _b = 184;
            return this;
        }

        /// <summary>
        /// Called after a preset, this replaces that preset's alpha of 255.
        /// </summary>
        public IreneColorBuilder WithAlpha(byte a) { _a = a; return this; }

        public IreneColorBuilder WithRed(byte r) { _r = r; return this; }

        public IreneColorBuilder WithGreen(byte g) { _g = g; return this; }

        public IreneColorBuilder WithBlue(byte b) { _b = b; return this; }

        public IreneColor Build() => new IreneColor(_a, _r, _g, _b);
    }
}
