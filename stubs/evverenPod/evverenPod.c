/*
 * evverenPod.c - a stand-in for the evverenPod instrument, written for this project.
 *
 * The real instrument is an 8-well impedance spectrometer on a serial port; this program
 * speaks its line protocol on stdin/stdout, as src/Device.cs, src/HWVersion.cs,
 * src/Firmware/Updater.cs and src/Forms/BiasControl.cs read it, so that lanleRa can be run
 * and tested without the hardware. start.sh puts it behind a pseudo-terminal with socat.
 *
 * Each of the 8 wells is an equivalent circuit
 *	Rs + (electrode CPE Qe,ae || leak Rleak) + (Rm || membrane CPE Qm,am)
 * (a CPE with exponent 1 is a capacitor), and every reading is computed from it.
 * Phase convention as in the program: capacitive phase is POSITIVE degrees, i.e.
 * Z_C = +j/(wC) and Z_CPE = (cos(a pi/2) + j sin(a pi/2)) / (Q w^a).
 *
 * Protocol (every line sent ends in CR LF):
 *	prompt "SDx> " (no newline) at start and after each command; each received line
 *	(ended by CR, LF or CR LF) is echoed back first, as a terminal does. ESC cancels
 *	the line typed so far.
 *	version			Version <details> / Serial <text>
 *	settle|sweeptime <s>, amp|offset <mV>, f <Hz>, ag|correct on|off,
 *	g|gain [*] <n>, col <1..12>|done	set state, answer nothing
 *	sweep f1 ... fn		SWEEP lines (8 per frequency), then SWEEPDONE; an empty
 *				line (CR LF) received meanwhile aborts it (other lines
 *				wait their turn)
 *	r			R lines, one per well, at the current frequency
 *	offsetnow		OFFSETNOW <mV> mV
 *	dumpwave		WAVE lines, one per well
 *	selftest <kOhms> [q]	TEST / TESTPROGRESS lines, then TESTFINISHED
 *	_firmware32		binary firmware upload (see firmware_upload())
 *
 * Environment:
 *	EVVERENPOD_VERSION	details after "Version " (default "evverenPod 17 2.3.1")
 *	EVVERENPOD_TIME_SCALE	pacing factor for sweeps and self-tests (default 1, 0 = none)
 *	EVVERENPOD_IMAGE_CRC_FILE	after an upload, the CRC-32 of the received image
 *				(bytes 8..end, as HEXProgram computes it) as 8 hex digits
 * Log messages go to stderr.
 */

#define _DEFAULT_SOURCE		/* M_PI, and POSIX */

#include <complex.h>
#include <errno.h>
#include <math.h>
#include <poll.h>
#include <signal.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define WELLS		8
#define LINE_MAX_LEN	2048
#define MAX_SWEEP_FREQS	64
#define PROMPT		"SDx> "
#define FULL_SCALE_NA	25000.0		/* input full scale at gain 1, as BiasControl reads it */
#define WAVE_POINTS	64
#define PAGE_SIZE	0x0800		/* firmware page size announced after '^' */
#define MAX_IMAGE	(4 * 1024 * 1024)

static const int gain_steps[] = { 1, 3, 10, 30, 100, 300, 1000 };
#define GAIN_STEPS	((int)(sizeof gain_steps / sizeof gain_steps[0]))

/* One well: Rs + (Qe,ae || Rleak) + (Rm || Qm,am). Wells 7 and 8 are the test wells. */
struct well {
	double rs;		/* series (solution) resistance, ohms */
	double qe, ae;		/* electrode CPE */
	double rleak;		/* DC leak across the electrode, ohms */
	double rm;		/* membrane resistance, ohms */
	double qm, am;		/* membrane CPE */
};

/*
 * Cells on electrodes: a series electrode capacitance of about 200 nF, a membrane of
 * 0.3 to 2 Mohm with 8 to 20 nF, in a few hundred ohms of solution. The input's full scale
 * is 25 uA at gain 1, so at 10 mV a well below about 420 ohms would overload (R+); these
 * stay above 1 kohm up to 10 kHz.
 */
static const struct well wells[WELLS] = {
	{ 450, 200e-9, 0.98, 50e6, 1.0e6, 10e-9, 1.00 },
	{ 520, 180e-9, 0.95, 60e6, 600e3, 12e-9, 0.97 },
	{ 600, 220e-9, 1.00, 40e6, 1.5e6, 9e-9, 1.00 },
	{ 380, 190e-9, 0.96, 70e6, 800e3, 15e-9, 0.95 },
	{ 700, 210e-9, 0.99, 45e6, 2.0e6, 8e-9, 1.00 },
	{ 550, 170e-9, 0.94, 55e6, 300e3, 20e-9, 0.93 },
	{ 500, 220e-9, 1.00, 1e12, 1.0e6, 10e-9, 1.00 },	/* Test 1 */
	{ 1000, 100e-9, 1.00, 1e12, 470e3, 22e-9, 1.00 },	/* Test 2 */
};

/* Per-channel calibration error of the self-test (fraction), deterministic. */
static const double channel_error[WELLS] = {
	0.0004, -0.0002, 0.0001, -0.0005, 0.0003, 0.0000, -0.0001, 0.0002
};

static struct {
	double settle;		/* s */
	double sweeptime;	/* s */
	double offset;		/* mV, DC bias */
	double amp;		/* mV, AC amplitude */
	double f;		/* Hz, 0 = DC (bias mode) */
	int autogain;
	int correct;
	int gain[WELLS];	/* fixed gain factor per well, used when autogain is off */
	int col;		/* selected plate column 1..12, 0 = none */
} st;

static const char *version_details = "evverenPod 17 2.3.1";
static const char *serial_text = "EVP231-0417";
static double time_scale = 1.0;

static void reset_state(void)
{
	int i;

	st.settle = 0.5;
	st.sweeptime = 0.5;
	st.offset = 0;
	st.amp = 10;
	st.f = 1000;
	st.autogain = 1;
	st.correct = 1;
	for (i = 0; i < WELLS; i++)
		st.gain[i] = 3;
	st.col = 0;
}

/* ---------------------------------------------------------------- output */

static void write_all(const void *buf, size_t n)
{
	const char *p = buf;

	while (n > 0) {
		ssize_t w = write(1, p, n);
		if (w < 0) {
			if (errno == EINTR)
				continue;
			exit(0);	/* the other side has gone */
		}
		p += w;
		n -= (size_t)w;
	}
}

static void put_byte(unsigned char c)
{
	write_all(&c, 1);
}

/* Sends one line, ended by CR LF. */
static void say(const char *fmt, ...)
{
	char buf[4096];
	va_list ap;
	int n;

	va_start(ap, fmt);
	n = vsnprintf(buf, sizeof buf - 2, fmt, ap);
	va_end(ap);
	if (n < 0)
		return;
	if (n > (int)sizeof buf - 3)
		n = (int)sizeof buf - 3;
	buf[n++] = '\r';
	buf[n++] = '\n';
	write_all(buf, (size_t)n);
}

static void logmsg(const char *fmt, ...)
{
	va_list ap;

	fputs("evverenPod: ", stderr);
	va_start(ap, fmt);
	vfprintf(stderr, fmt, ap);
	va_end(ap);
	fputc('\n', stderr);
}

/* ---------------------------------------------------------------- input */

static unsigned char inbuf[8192];
static size_t inpos, inlen;
static int in_eof;
static int skip_lf;		/* the last line ended in CR: an LF right after it belongs to it */
static int line_too_long;

static double now_ms(void)
{
	struct timespec ts;

	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6;
}

/* Waits up to timeout_ms (-1: for ever) for bytes on stdin and keeps them. */
static void fill_input(int timeout_ms)
{
	struct pollfd p = { 0, POLLIN, 0 };
	ssize_t n;

	if (in_eof)
		return;
	if (inpos > 0) {
		memmove(inbuf, inbuf + inpos, inlen - inpos);
		inlen -= inpos;
		inpos = 0;
	}
	if (inlen == sizeof inbuf) {
		/* no line end in 8 KB: drop it */
		inlen = 0;
		line_too_long = 1;
	}
	if (poll(&p, 1, timeout_ms) <= 0)
		return;
	n = read(0, inbuf + inlen, sizeof inbuf - inlen);
	if (n > 0)
		inlen += (size_t)n;
	else if (n == 0 || (errno != EINTR && errno != EAGAIN))
		in_eof = 1;
}

/* Whether a whole line (or the end of input) is waiting. */
static int line_ready(void)
{
	if (skip_lf && inpos < inlen) {
		if (inbuf[inpos] == '\n')
			inpos++;
		skip_lf = 0;
	}
	if (memchr(inbuf + inpos, '\r', inlen - inpos) || memchr(inbuf + inpos, '\n', inlen - inpos))
		return 1;
	return in_eof;
}

/* Takes the next line into line[]; returns 0 at the end of input. */
static int read_line(char *line, size_t size)
{
	size_t len = 0;

	while (!line_ready())
		fill_input(-1);
	line[0] = 0;
	while (inpos < inlen) {
		unsigned char c = inbuf[inpos++];

		if (c == '\r' || c == '\n') {
			skip_lf = (c == '\r');
			line[len] = 0;
			return 1;
		}
		if (c == 0x1b)			/* ESC: cancel the line */
			len = 0;
		else if (c == '\t' || c >= 0x20) {
			if (len < size - 1)
				line[len++] = (char)(c == '\t' ? ' ' : c);
			else
				line_too_long = 1;
		}
	}
	return 0;	/* end of input without a line end */
}

/*
 * Looks through the lines waiting for an empty one (the bare CR LF Device.AbortOperation
 * sends). If there is one, it is taken, with every line before it, and 1 is returned.
 * Other lines stay where they are and are run in turn when the sweep is over.
 */
static int take_empty_line(void)
{
	size_t i, start = inpos;
	int after_cr = skip_lf, blank = 1;

	for (i = inpos; i < inlen; i++) {
		unsigned char c = inbuf[i];

		if (c == '\n' && after_cr && i == start) {
			start = i + 1;		/* the LF of the CR LF before */
			after_cr = 0;
			continue;
		}
		after_cr = 0;
		if (c == '\r' || c == '\n') {
			if (blank) {
				inpos = i + 1;
				skip_lf = (c == '\r');
				return 1;
			}
			after_cr = (c == '\r');
			start = i + 1;
			blank = 1;
		} else if (c != ' ' && c != '\t')
			blank = 0;
	}
	return 0;
}

/* Waits ms (scaled by EVVERENPOD_TIME_SCALE); returns 1 early if an empty line comes in. */
static int wait_or_abort(double ms)
{
	double end = now_ms() + ms * time_scale;

	for (;;) {
		double left;

		if (take_empty_line())
			return 1;
		left = end - now_ms();
		if (left <= 0)
			return 0;
		if (in_eof) {
			/* input is over: finish the command all the same */
			struct timespec ts = { (time_t)(left / 1000), (long)(fmod(left, 1000) * 1e6) };
			nanosleep(&ts, NULL);
		} else
			fill_input((int)ceil(left));
	}
}

/* Reads one raw byte, waiting at most timeout_ms; -1 on timeout or end of input. */
static int read_byte(int timeout_ms)
{
	double end = now_ms() + timeout_ms;

	while (inpos >= inlen) {
		double left = end - now_ms();

		if (in_eof || left <= 0)
			return -1;
		fill_input((int)ceil(left));
	}
	return inbuf[inpos++];
}

/* ---------------------------------------------------------------- noise */

static uint64_t rng_state = 12345;

static double uniform(void)
{
	/* xorshift64* */
	rng_state ^= rng_state >> 12;
	rng_state ^= rng_state << 25;
	rng_state ^= rng_state >> 27;
	return ((rng_state * 2685821657736338717ULL) >> 11) * (1.0 / 9007199254740992.0);
}

static double gauss(void)
{
	double u = uniform(), v = uniform();

	if (u < 1e-300)
		u = 1e-300;
	return sqrt(-2 * log(u)) * cos(2 * M_PI * v);
}

/* ---------------------------------------------------------------- the wells */

static double complex cpe(double w, double q, double a)
{
	return (cos(a * M_PI / 2) + I * sin(a * M_PI / 2)) / (q * pow(w, a));
}

static double complex parallel(double complex a, double complex b)
{
	return a * b / (a + b);
}

static struct well current_well(int n)
{
	struct well c = wells[n];

	if (st.col > 0) {
		/* a plate column: the membranes differ a little from column to column */
		double k = 1 + 0.03 * (st.col - 6.5);
		c.rm *= k;
		c.qm /= k;
	}
	return c;
}

/* Impedance of well n at f Hz (f = 0: DC resistance). */
static double complex well_z(int n, double f)
{
	struct well c = current_well(n);
	double w = 2 * M_PI * f;

	if (f <= 0)
		return c.rs + c.rleak + c.rm;
	return c.rs + parallel(cpe(w, c.qe, c.ae), c.rleak) + parallel(c.rm, cpe(w, c.qm, c.am));
}

static double well_dc(int n)
{
	return creal(well_z(n, 0));
}

/* ---------------------------------------------------------------- readings */

struct reading {
	double f, mv, phase, mag, snr, sig, off;
	int gain;
	const char *range;
	double padj;		/* phase correction applied, degrees */
};

/* Noise floor as a fraction of full scale: less with a longer sweep time, more near mains. */
static double noise_floor(double f)
{
	double nf = 1e-4 / sqrt(st.sweeptime > 0.1 ? st.sweeptime : 0.1);
	int h;

	for (h = 1; h < 10; h++)
		if (fabs(f - 50 * h) < 2 || fabs(f - 60 * h) < 2)
			nf *= 5;
	return nf;
}

/*
 * A reading of impedance z (DC resistance rdc) at f Hz, with the current state:
 * gain, signal and offset in percent of the input's full scale, SNR, range flag.
 * fixed_gain <= 0 means the state's choice (auto gain or gain[well]).
 */
static void measure(double complex z, double rdc, double f, int fixed_gain, int well,
	struct reading *r)
{
	double mag = cabs(z), phase = carg(z) * 180 / M_PI;
	double ipk = f > 0 ? st.amp / mag * 1e6 : 0;			/* nA, AC peak */
	double idc = st.offset / rdc * 1e6 + 0.01 * gauss();		/* nA, DC */
	double sig, off, rel;
	int g, i;

	if (fixed_gain > 0)
		g = fixed_gain;
	else if (st.autogain) {
		/* the highest gain that keeps signal plus offset under 80% of full scale */
		g = gain_steps[0];
		for (i = GAIN_STEPS - 1; i >= 0; i--) {
			double fs = FULL_SCALE_NA / gain_steps[i];
			if ((ipk + fabs(idc)) / fs <= 0.8) {
				g = gain_steps[i];
				break;
			}
		}
	} else
		g = st.gain[well];

	sig = 100 * ipk / (FULL_SCALE_NA / g);
	off = 100 * idc / (FULL_SCALE_NA / g);
	if (fabs(off) < 0.0005)
		off = 0;	/* no "-0.000" */

	r->f = f;
	r->gain = g;
	r->sig = sig;
	r->off = off;
	r->mv = st.amp * (1 + 0.0002 * gauss());
	r->padj = 0;
	if (f > 0 && sig > 0) {
		double nf = noise_floor(f);
		r->snr = 20 * log10(sig / 100 / nf) + 0.3 * gauss();
		rel = nf / (sig / 100);
		if (rel > 0.005)
			rel = 0.005;
		mag *= 1 + rel * gauss();
		phase += rel * gauss() * 180 / M_PI;
	} else
		r->snr = 0;
	if (!st.correct) {
		/* uncorrected: the front end's gain and phase errors show */
		mag *= 1.015;
		phase += 1.5 * f / (f + 20000);
	} else
		r->padj = -1.5 * f / (f + 20000);
	r->mag = mag;
	r->phase = phase;

	if (sig + fabs(off) > 95)
		r->range = "R+";
	else if (f > 0 && sig < 5)
		r->range = "R-";
	else
		r->range = "OK";
}

static void measure_well(int n, double f, struct reading *r)
{
	measure(well_z(n, f), well_dc(n), f, 0, n, r);
}

/*
 * SWEEP and R lines, 20 fields split by single spaces (Device.ProcessSweepLine /
 * ProcessResultLine): 0 tag, 1 well, 2 f, 3 Hz, 4 mV, 5 mV, 6 Z, 7 phase, 8 deg,
 * 9 magnitude, 10 ohms, 11 gain, 12 gain, 13 SNR, 14 dB, 15 signal, 16 s%,
 * 17 offset, 18 o%, 19 OK|R+|R-.
 */
static void say_reading(const char *tag, int well, const struct reading *r)
{
	say("%s %d %.3f Hz %.2f mV Z %.3f deg %.2f ohms %d gain %.1f dB %.2f s%% %.3f o%% %s",
		tag, well, r->f, r->mv, r->phase, r->mag, r->gain, r->snr, r->sig, r->off, r->range);
}

/* ---------------------------------------------------------------- commands */

/* An empty line stopped a sweep or self-test: echo it and say so. */
static void aborted(const char *what)
{
	say("");
	say("Aborted %s", what);
	logmsg("%s aborted", what);
}

static int parse_number(const char *s, double lo, double hi, double *v)
{
	char *end;
	double d;

	if (!s)
		return 0;
	d = strtod(s, &end);
	if (end == s || *end || !isfinite(d) || d < lo || d > hi)
		return 0;
	*v = d;
	return 1;
}

static int parse_onoff(const char *s, int *v)
{
	if (s && (!strcasecmp(s, "on") || !strcmp(s, "1")))
		*v = 1;
	else if (s && (!strcasecmp(s, "off") || !strcmp(s, "0")))
		*v = 0;
	else
		return 0;
	return 1;
}

static void cmd_version(void)
{
	say("Version %s", version_details);
	say("Serial %s", serial_text);
}

static void cmd_gain(int argc, char **argv)
{
	double v;
	int i;
	const char *val;

	if (argc == 2)
		val = argv[1];
	else if (argc > 2 && !strcmp(argv[1], "*"))
		val = argv[2];
	else {
		say("ERROR: usage: g|gain [*] <n>");
		return;
	}
	if (!parse_number(val, 1, 1000, &v) || v != floor(v)) {
		say("ERROR: gain must be 1..1000");
		return;
	}
	for (i = 0; i < WELLS; i++)
		st.gain[i] = (int)v;
}

static double freq_delay_ms(double f)
{
	/* a few tens of ms per frequency, longer for long settle/sweep times and low f */
	double ms = 20 + 40 * (st.settle + st.sweeptime) + (f < 10 ? 20 : 0);

	return ms > 100 ? 100 : ms;
}

static void cmd_sweep(int argc, char **argv)
{
	double f[MAX_SWEEP_FREQS];
	int n = argc - 1, i, w;

	if (n < 1 || n > MAX_SWEEP_FREQS) {
		say("ERROR: sweep takes 1..%d frequencies", MAX_SWEEP_FREQS);
		return;
	}
	for (i = 0; i < n; i++)
		if (!parse_number(argv[i + 1], 0.01, 200000, &f[i])) {
			say("ERROR: bad frequency '%s'", argv[i + 1]);
			return;
		}
	logmsg("sweep of %d frequencies, %.3f to %.3f Hz", n, f[0], f[n - 1]);
	for (i = 0; i < n; i++) {
		for (w = 0; w < WELLS; w++) {
			struct reading r;
			if (wait_or_abort(freq_delay_ms(f[i]) / WELLS)) {
				aborted("sweep");
				return;
			}
			measure_well(w, f[i], &r);
			say_reading("SWEEP", w + 1, &r);
		}
	}
	say("SWEEPDONE");
}

static void cmd_r(void)
{
	int w;

	for (w = 0; w < WELLS; w++) {
		struct reading r;
		measure_well(w, st.f, &r);
		say_reading("R", w + 1, &r);
	}
}

/*
 * WAVE lines (Device.ProcessWaveResult): "WAVE well <w> n <N>", N samples of the
 * well's current as mV across the well (amplitude amp, phase = the well's phase, over
 * one period), then "|" and 12 label/value pairs in the order Device reads them
 * (index+2 ... index+24): shift, padj, tA, tB, pres, phase, ares, mag, gainnum, gainf,
 * mV, f.
 */
static void cmd_dumpwave(void)
{
	int w, k, gi;

	for (w = 0; w < WELLS; w++) {
		struct reading r;
		char buf[4096];
		int n = 0;
		double ph, period_ms, tb;

		measure_well(w, st.f, &r);
		ph = st.f > 0 ? r.phase : 0;
		n += snprintf(buf + n, sizeof buf - n, "WAVE well %d n %d", w + 1, WAVE_POINTS);
		for (k = 0; k < WAVE_POINTS; k++) {
			double v = st.f > 0
				? st.amp * sin(2 * M_PI * k / WAVE_POINTS + ph * M_PI / 180)
				: st.offset;
			v += st.amp * 0.0005 * gauss();
			n += snprintf(buf + n, sizeof buf - n, " %.3f", v);
		}
		for (gi = 0; gi < GAIN_STEPS - 1 && gain_steps[gi] < r.gain; gi++)
			;
		period_ms = st.f > 0 ? 1000 / st.f : 0;
		tb = st.f > 0 ? fmod(period_ms * (1 - ph / 360), period_ms) : 0;
		n += snprintf(buf + n, sizeof buf - n,
			" | shift %ld padj %.3f tA %.4f tB %.4f pres %.3f phase %.3f ares %.5f"
			" mag %.2f gainnum %d gainf %d mV %.2f f %.3f",
			lround(ph / 360 * WAVE_POINTS), r.padj, 0.0, tb, 360.0 / WAVE_POINTS,
			ph, st.amp / 2048, r.mag, gi, r.gain, r.mv, st.f);
		say("%s", buf);
	}
}

static void cmd_offsetnow(void)
{
	say("OFFSETNOW %.2f mV", st.offset + 0.01 * gauss());
}

/* Signal of the self-test resistor in percent of full scale at gain g. */
static double test_signal(double r_ohm, int g)
{
	return 100 * st.amp / r_ohm * 1e6 / (FULL_SCALE_NA / g);
}

static int in_range(double sig)
{
	return sig >= 5 && sig <= 90;
}

/*
 * TEST lines, 22 fields (Device.ProcessLineIn reads 1 channel, 2 f, 7 phase,
 * 10 magnitude, 13 gain): 0 TEST, 1 ch, 2 f, 3 Hz, 4 mV, 5 mV, 6 Z, 7 phase, 8 deg,
 * 9 mag, 10 magnitude, 11 ohms, 12 gain, 13 gain, 14 SNR, 15 dB, 16 signal, 17 s%,
 * 18 error, 19 err%, 20 OK|R+|R-, 21 PASS|FAIL.
 */
static void cmd_selftest(int argc, char **argv)
{
	static const double full_f[] = { 10, 31.6, 100, 316, 1000, 3162, 10000 };
	static const double quick_f[] = { 100, 1000, 10000 };
	double kohm, r_ohm;
	int quick, auto_only, nf, ch, i, g, total = 0, done = 0, failed = 0, last_pct = -1;
	const double *fl;

	if (argc < 2 || !parse_number(argv[1], 0.001, 100000, &kohm)) {
		say("ERROR: usage: selftest <kOhms> [q]");
		return;
	}
	quick = argc > 2 && !strcasecmp(argv[2], "q");
	fl = quick ? quick_f : full_f;
	nf = quick ? 3 : 7;
	r_ohm = kohm * 1000;
	logmsg("selftest with %g kOhm%s", kohm, quick ? ", quick" : "");

	/* quick: one auto-gain line per point; full: one per gain that keeps the signal in range */
	auto_only = quick;
	if (!quick) {
		for (g = 0; g < GAIN_STEPS; g++)
			total += WELLS * nf * in_range(test_signal(r_ohm, gain_steps[g]));
		auto_only = total == 0;
	}
	if (auto_only)
		total = WELLS * nf;

	for (ch = 0; ch < WELLS; ch++) {
		for (i = 0; i < nf; i++) {
			for (g = 0; g < GAIN_STEPS; g++) {
				/* the resistor with 0.2 pF across it, and the channel's error */
				double complex z = parallel(r_ohm, I / (2 * M_PI * fl[i] * 0.2e-12));
				struct reading r;
				double err;
				int pass, pct;

				if (auto_only && g > 0)
					break;
				if (!auto_only && !in_range(test_signal(r_ohm, gain_steps[g])))
					continue;
				if (wait_or_abort(quick ? 30 : 15)) {
					aborted("selftest");
					return;
				}
				measure(z * (1 + channel_error[ch]), r_ohm, fl[i],
					auto_only ? 0 : gain_steps[g], ch, &r);
				err = 100 * (r.mag - r_ohm) / r_ohm;
				pass = fabs(err) < 1 && fabs(r.phase) < 2 && !strcmp(r.range, "OK");
				failed += !pass;
				say("TEST %d %.3f Hz %.2f mV Z %.3f deg mag %.2f ohms gain %d %.1f dB %.2f s%% %.3f err%% %s %s",
					ch + 1, r.f, r.mv, r.phase, r.mag, r.gain, r.snr, r.sig, err, r.range,
					pass ? "PASS" : "FAIL");
				done++;
				pct = 100 * done / total;
				if (pct != last_pct) {
					say("TESTPROGRESS %d %%", pct);
					last_pct = pct;
				}
			}
		}
	}
	say("Selftest result: %s (%d points, %d failed)", failed ? "FAIL" : "PASS", done, failed);
	say("TESTFINISHED");
}

static void cmd_col(int argc, char **argv)
{
	double v;

	if (argc > 1 && !strcasecmp(argv[1], "done"))
		st.col = 0;
	else if (argc > 1 && parse_number(argv[1], 1, 12, &v) && v == floor(v))
		st.col = (int)v;
	else
		say("ERROR: col takes 1..12 or done");
}

/* ---------------------------------------------------------------- firmware upload */

static uint32_t crc32_ieee(const unsigned char *p, size_t n)
{
	uint32_t crc = 0xFFFFFFFFu;
	size_t i;
	int k;

	for (i = 0; i < n; i++) {
		crc ^= p[i];
		for (k = 0; k < 8; k++)
			crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
	}
	return crc ^ 0xFFFFFFFFu;
}

static uint32_t get_u32le(const unsigned char *p)
{
	return p[0] | (uint32_t)p[1] << 8 | (uint32_t)p[2] << 16 | (uint32_t)p[3] << 24;
}

static void write_file(const char *path, const void *data, size_t n)
{
	FILE *fp = fopen(path, "wb");

	if (!fp || fwrite(data, 1, n, fp) != n || fclose(fp) != 0)
		logmsg("could not write %s: %s", path, strerror(errno));
}

/* Sends '!' and a line: the error Updater.WaitFor reads. */
static void fw_error(const char *msg)
{
	say("!%s", msg);
	logmsg("firmware upload failed: %s", msg);
}

/* Checks the image layout HEXProgram.CreateImage writes; returns the number of blocks or -1. */
static int check_image(const unsigned char *img, size_t len)
{
	size_t pos = 8;
	int blocks = 0;

	while (pos + 8 <= len) {
		uint32_t addr = get_u32le(img + pos), n = get_u32le(img + pos + 4);

		if (addr == 0xFFFFFFFFu && n == 0)
			return blocks;
		if (n > len - pos - 8)
			return -1;
		pos += 8 + n;
		blocks++;
	}
	return -1;
}

/*
 * The upload Updater.DoSerialSend speaks, in raw bytes:
 *	device: '^', page size (2 bytes, high first)
 *	host:   1, length (2 bytes, high first)	device: '%'
 *	host:   <length bytes>			device: '@'	(per page)
 *	host:   2				device: '$' if the image's CRC-32 checks
 * An error is '!' and a line. Then back to the prompt.
 */
static void firmware_upload(void)
{
	unsigned char *img = NULL;
	size_t len = 0;
	int pages = 0;
	char msg[160];

	logmsg("firmware upload started");
	skip_lf = 0;	/* the loop below takes the command line's LF itself */
	put_byte('^');
	put_byte(PAGE_SIZE >> 8);
	put_byte(PAGE_SIZE & 0xFF);

	for (;;) {
		int c = read_byte(10000);

		if (c < 0) {
			fw_error("Timed out waiting for a command");
			break;
		}
		if ((c == '\r' || c == '\n') && pages == 0)
			continue;	/* the rest of the command line's line end */
		if (c == 1) {
			int hi = read_byte(5000), lo = read_byte(5000);
			size_t n, got;
			unsigned char *grown;

			if (hi < 0 || lo < 0) {
				fw_error("Timed out reading the page length");
				break;
			}
			n = (size_t)(hi << 8 | lo);
			if (n == 0 || n > 0x1000) {
				snprintf(msg, sizeof msg, "Bad page length %zu", n);
				fw_error(msg);
				break;
			}
			if (len + n > MAX_IMAGE) {
				fw_error("Image too large");
				break;
			}
			grown = realloc(img, len + n);
			if (!grown) {
				fw_error("Out of memory");
				break;
			}
			img = grown;
			put_byte('%');
			for (got = 0; got < n; got++) {
				int b = read_byte(5000);
				if (b < 0)
					break;
				img[len + got] = (unsigned char)b;
			}
			if (got < n) {
				snprintf(msg, sizeof msg, "Timed out in page %d after %zu of %zu bytes",
					pages + 1, got, n);
				fw_error(msg);
				break;
			}
			len += n;
			pages++;
			put_byte('@');
		} else if (c == 2) {
			uint32_t stored, crc;
			int blocks;

			if (len < 16) {
				fw_error("Image too short");
				break;
			}
			stored = get_u32le(img + 4);
			crc = crc32_ieee(img + 8, len - 8);
			logmsg("firmware image received: %zu bytes in %d pages, signature 0x%08X, "
				"CRC-32 0x%08X, image says 0x%08X", len, pages,
				get_u32le(img), crc, stored);
			if (getenv("EVVERENPOD_IMAGE_CRC_FILE")) {
				char hex[16];
				snprintf(hex, sizeof hex, "%08X\n", crc);
				write_file(getenv("EVVERENPOD_IMAGE_CRC_FILE"), hex, strlen(hex));
			}
			if (crc != stored) {
				snprintf(msg, sizeof msg, "CRC mismatch: image says %08X, received %08X",
					stored, crc);
				fw_error(msg);
				break;
			}
			blocks = check_image(img, len);
			if (blocks < 0) {
				fw_error("Bad image layout");
				break;
			}
			put_byte('$');
			logmsg("firmware accepted (%d blocks); restarting", blocks);
			reset_state();	/* the instrument restarts, its version stays */
			break;
		} else {
			snprintf(msg, sizeof msg, "Unknown command 0x%02X", c);
			fw_error(msg);
			break;
		}
	}
	free(img);
}

/* ---------------------------------------------------------------- main */

static void run_command(char *line)
{
	char *argv[MAX_SWEEP_FREQS + 2];
	int argc = 0;
	char *tok, *save = NULL;
	double v;

	if (line_too_long) {
		line_too_long = 0;
		say("ERROR: line too long");
		return;
	}
	for (tok = strtok_r(line, " ", &save); tok && argc < MAX_SWEEP_FREQS + 2;
			tok = strtok_r(NULL, " ", &save))
		argv[argc++] = tok;
	if (argc == 0)
		return;

#define IS(name)	(!strcasecmp(argv[0], name))
#define SET_NUMBER(var, lo, hi, unit) \
	do { \
		if (argc > 1 && parse_number(argv[1], lo, hi, &v)) \
			var = v; \
		else \
			say("ERROR: %s takes %g..%g %s", argv[0], (double)(lo), (double)(hi), unit); \
	} while (0)

	if (IS("version"))
		cmd_version();
	else if (IS("settle"))
		SET_NUMBER(st.settle, 0, 60, "s");
	else if (IS("sweeptime"))
		SET_NUMBER(st.sweeptime, 0, 60, "s");
	else if (IS("offset"))
		SET_NUMBER(st.offset, -1000, 1000, "mV");
	else if (IS("amp"))
		SET_NUMBER(st.amp, 0, 1000, "mV");
	else if (IS("f"))
		SET_NUMBER(st.f, 0, 200000, "Hz");
	else if (IS("ag") || IS("correct")) {
		int *flag = IS("ag") ? &st.autogain : &st.correct;
		if (argc < 2 || !parse_onoff(argv[1], flag))
			say("ERROR: %s takes on or off", argv[0]);
	} else if (IS("g") || IS("gain"))
		cmd_gain(argc, argv);
	else if (IS("col"))
		cmd_col(argc, argv);
	else if (IS("sweep"))
		cmd_sweep(argc, argv);
	else if (IS("r"))
		cmd_r();
	else if (IS("offsetnow"))
		cmd_offsetnow();
	else if (IS("dumpwave"))
		cmd_dumpwave();
	else if (IS("selftest"))
		cmd_selftest(argc, argv);
	else if (IS("_firmware32"))
		firmware_upload();
	else
		say("ERROR: unknown command '%s'", argv[0]);
#undef IS
#undef SET_NUMBER
}

static struct termios saved_tty;

static void restore_tty(void)
{
	tcsetattr(0, TCSANOW, &saved_tty);
}

static double env_number(const char *name, double def)
{
	const char *s = getenv(name);
	char *end;
	double v;

	if (!s || !*s)
		return def;
	v = strtod(s, &end);
	return (*end || !isfinite(v) || v < 0) ? def : v;
}

int main(void)
{
	char line[LINE_MAX_LEN];

	signal(SIGPIPE, SIG_IGN);
	if (getenv("EVVERENPOD_VERSION"))
		version_details = getenv("EVVERENPOD_VERSION");
	time_scale = env_number("EVVERENPOD_TIME_SCALE", 1);
	reset_state();

	/* On a terminal, take bytes as they come (the upload is binary); Ctrl-C still works. */
	if (isatty(0) && tcgetattr(0, &saved_tty) == 0) {
		struct termios t = saved_tty;
		t.c_iflag &= ~(IGNBRK | BRKINT | PARMRK | ISTRIP | INLCR | IGNCR | ICRNL | IXON);
		t.c_oflag &= ~OPOST;
		t.c_lflag &= ~(ECHO | ECHONL | ICANON | IEXTEN);
		t.c_cflag &= ~(CSIZE | PARENB);
		t.c_cflag |= CS8;
		t.c_cc[VMIN] = 1;
		t.c_cc[VTIME] = 0;
		tcsetattr(0, TCSANOW, &t);
		atexit(restore_tty);
	}

	logmsg("started: %s, serial %s", version_details, serial_text);
	for (;;) {
		write_all(PROMPT, strlen(PROMPT));
		if (!read_line(line, sizeof line))
			break;
		say("%s", line);
		if (line[0])
			logmsg("> %s", line);
		run_command(line);
	}
	logmsg("end of input, exiting");
	return 0;
}
