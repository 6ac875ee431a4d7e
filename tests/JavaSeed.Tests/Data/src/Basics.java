public class Basics {
    public static final int LIMIT = 10;
    public static final long BIG = 1234567890123L;
    public static final double RATE = 2.5;
    private int count;
    private String name;

    public Basics(int count, String name) {
        this.count = count;
        this.name = name;
    }

    public int sum(int n) {
        int total = 0;
        for (int i = 0; i < n; i++) {
            total += i * 2 - 1;
        }
        return total;
    }

    public String grade(int score) {
        if (score >= 90) {
            return "A";
        } else if (score > 50) {
            return "B";
        } else {
            return "C";
        }
    }

    public int countDown(int n) {
        int steps = 0;
        while (n > 0) {
            n = n / 2;
            steps++;
        }
        do {
            steps--;
        } while (steps > 100);
        return steps;
    }

    public String day(int d) {
        switch (d) {
        case 1: return "Mon";
        case 2: return "Tue";
        case 7: return "Sun";
        default: return "?";
        }
    }

    public int parse(String s) {
        try {
            return Integer.parseInt(s);
        } catch (NumberFormatException e) {
            return -1;
        } finally {
            count++;
        }
    }

    public synchronized void touch() {
        synchronized (this) {
            count = count + 1;
        }
    }

    public int[] squares(int n) {
        int[] a = new int[n];
        for (int i = 0; i < a.length; i++) {
            a[i] = i * i;
        }
        return a;
    }

    public String describe() {
        return "Basics " + name + " has " + count + " items";
    }

    public static int twice(int x) {
        return x * 2;
    }

    public int callBoth() {
        return twice(count) + name.length();
    }

    static void store(byte b) {
    }

    public int narrow(int w) {
        byte k = 7;
        store(k);
        return k + w;
    }

    static char first(String s) {
        return s.charAt(0);
    }

    public char letter(String s, boolean q) {
        return q ? 68 : first("b" + s);
    }

    public Object counter(final int cap) {
        class Counter {
            int a;
            Counter() { this(5); }
            Counter(int a) { this.a = a + cap; }
        }
        Counter c = new Counter();
        return c;
    }

    public Object[] mixed() {
        return new Object[] { new String[] { "a" }, new int[] { 1 } };
    }
}
