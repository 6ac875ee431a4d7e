public class Texts {
    public String hello() {
        return "こんにちは";
    }
}
